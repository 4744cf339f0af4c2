/*
 * Builds fresh preferences holding one default GameData per game code, in game list order, with
 * each GameData built by DefaultGamePreferenceDataFactory.
 */
using Assets.DiceApp.Scripts.Metadata.Game;

namespace Assets.DiceApp.Scripts.Preferences
{
    public class DefaultPreferenceDataFactory
    {
        private readonly GameMetadataProvider gameMetadataProvider;
        private readonly DefaultGamePreferenceDataFactory gamePreferenceDataFactory;

        public DefaultPreferenceDataFactory(DefaultGamePreferenceDataFactory gamePreferenceDataFactory, GameMetadataProvider gameMetadataProvider)
        {
            this.gamePreferenceDataFactory = gamePreferenceDataFactory;
            this.gameMetadataProvider = gameMetadataProvider;
        }

        public PreferenceData Create()
        {
            var data = new PreferenceData();
            // With an empty game list the loop adds nothing to GameDatas.
            foreach (var code in gameMetadataProvider.GetGameCodes())
            {
                data.GameDatas.Add(gamePreferenceDataFactory.Create(code));
            }
            return data;
        }
    }
}
