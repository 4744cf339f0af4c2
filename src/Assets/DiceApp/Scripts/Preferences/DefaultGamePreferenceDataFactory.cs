/*
 * Builds a game's starting preferences by walking the die metadata list and marking active every
 * die whose dice group is among that game's default groups.
 */
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Metadata.Game;
using System.Linq;

namespace Assets.DiceApp.Scripts.Preferences
{
    public class DefaultGamePreferenceDataFactory
    {
        private readonly GameMetadataProvider gameMetadataProvider;
        private readonly DieMetadataProvider dieMetadataProvider;

        public DefaultGamePreferenceDataFactory(GameMetadataProvider gameMetadataProvider, DieMetadataProvider dieMetadataProvider)
        {
            this.gameMetadataProvider = gameMetadataProvider;
            this.dieMetadataProvider = dieMetadataProvider;
        }

        public GameData Create(GameCode gameCode)
        {
            var data = new GameData();
            data.GameCode = gameCode;

            foreach (var dieMetadata in dieMetadataProvider.GetDieMetadatas())
            {
                // The game metadata is fetched again for each die. For example, with default
                // groups {A} and dice d1 in group A and d2 in group B, only d1 is added. An
                // unknown game code throws ArgumentException here, but only if at least one die
                // entry exists.
                if (gameMetadataProvider.GetMetadataFor(gameCode).DefaultDiceGroups.Any(group => group == dieMetadata.DiceGroup))
                {
                    data.ActiveDieTypes.Add(dieMetadata.DieType);
                }
            }

            return data;
        }
    }
}
