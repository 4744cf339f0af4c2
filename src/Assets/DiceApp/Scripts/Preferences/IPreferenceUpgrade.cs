/*
 * A step that updates stored preference data, tagged with a version number.
 */
namespace Assets.DiceApp.Scripts.Preferences
{
    public interface IPreferenceUpgrade
    {
        int Version { get; }

        void ApplyTo(PreferenceData data);
    }
}
