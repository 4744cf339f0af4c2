/*
 * Brings loaded preferences up to date in two steps. First it adds a default GameData for every
 * game code the metadata lists but the file lacks. Then it runs format upgrades until
 * FormatVersion reaches the latest.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Metadata.Game;

namespace Assets.DiceApp.Scripts.Preferences
{
    public class PreferenceDataUpgrader
    {
        private readonly DefaultGamePreferenceDataFactory gamePreferenceDataFactory;
        private readonly GameMetadataProvider gameMetadataProvider;
        private readonly List<IPreferenceUpgrade> preferenceUpgrades;

        public PreferenceDataUpgrader(DefaultGamePreferenceDataFactory gamePreferenceDataFactory,
            GameMetadataProvider gameMetadataProvider, List<IPreferenceUpgrade> preferenceUpgrades)
        {
            this.gamePreferenceDataFactory = gamePreferenceDataFactory;
            this.gameMetadataProvider = gameMetadataProvider;
            this.preferenceUpgrades = preferenceUpgrades;
        }

        public void Upgrade(PreferenceData data)
        {
            AddMissingGameDatas(data);
            ApplyUpgrades(data);
        }

        private void ApplyUpgrades(PreferenceData data)
        {
            // Each upgrade is chosen from the current FormatVersion, so each ApplyTo must raise
            // that number, or the same upgrade would be picked again forever.
            while (data.FormatVersion < PreferenceData.LatestFormatVersion)
            {
                var preferenceUpgrade = GetUpgradeAfterVersion(data.FormatVersion);
                // No later upgrade exists, so the data is simply stamped as latest. For example,
                // if only UpgradeToVersion1 were registered, version 1 would jump straight to 3.
                if (preferenceUpgrade == null)
                {
                    data.FormatVersion = PreferenceData.LatestFormatVersion;
                    break;
                }

                preferenceUpgrade.ApplyTo(data);
            }
        }

        private IPreferenceUpgrade GetUpgradeAfterVersion(int version)
        {
            // Takes the first match in list order, so the list must be sorted by ascending Version
            // for upgrades to run one after another.
            return preferenceUpgrades.FirstOrDefault(upgrade => upgrade.Version > version);
        }

        private void AddMissingGameDatas(PreferenceData data)
        {
            foreach (var gameCode in gameMetadataProvider.GetGameCodes())
            {
                if (data.GameDatas.Any(gameData => gameData.GameCode == gameCode))
                {
                    continue;
                }

                var newGameData = gamePreferenceDataFactory.Create(gameCode);
                data.GameDatas.Add(newGameData);
            }
        }
    }
}
