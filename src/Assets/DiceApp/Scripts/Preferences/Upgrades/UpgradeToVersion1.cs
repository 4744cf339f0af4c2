/*
 * First format upgrade: it only stamps version 1 on the data and changes nothing else.
 */
namespace Assets.DiceApp.Scripts.Preferences.Upgrades
{
    public class UpgradeToVersion1 : IPreferenceUpgrade
    {
        public int Version => 1;

        public void ApplyTo(PreferenceData data)
        {
            data.FormatVersion = Version;
        }
    }
}
