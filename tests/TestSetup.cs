/*
 * Gives the test process a data folder of its own and builds the preferences service the tests
 * use. A module initializer creates the folder under the temp path, named with the process id, and
 * points DICEAPP_PERSISTENT_DATA_PATH at it. The folder and its contents are deleted when the
 * process exits. DeletePreferences and SavedPreferences both work on the file at
 * PreferenceDataLoader.FilePath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Assets.DiceApp.Scripts.Metadata;
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Metadata.Game;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Preferences.Upgrades;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DiceApp.Tests
{
    // The driver's state and PreferenceDataLoader.FilePath are static: the tests run one at a time, with
    // Preferences.xml in a folder of their own, set before anything reads the path.
    internal static class TestSetup
    {
        /// <summary>
        /// The process id keeps test processes that run at the same time from sharing a folder.
        /// </summary>
        public static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "DiceAppTests-" + Environment.ProcessId);

        [ModuleInitializer]
        internal static void Initialize()
        {
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("DICEAPP_PERSISTENT_DATA_PATH", DataFolder);
            // The delete is recursive, so everything a run wrote is removed with the folder.
            AppDomain.CurrentDomain.ProcessExit += (sender, args) => Directory.Delete(DataFolder, true);
        }

        public static string PreferencesFile => PreferenceDataLoader.FilePath;

        public static void DeletePreferences()
        {
            // File.Delete does not throw when the file is missing, only when its folder is, and
            // Initialize has created the folder.
            File.Delete(PreferencesFile);
        }

        // The service as the composition root builds it.
        public static PreferencesService CreatePreferencesService()
        {
            var container = new MetadataContainerProvider();
            var games = new GameMetadataProvider(container);
            var gameDataFactory = new DefaultGamePreferenceDataFactory(games, new DieMetadataProvider(container));
            // The upgrader and the default factory share the same game metadata and game data
            // factory, and the upgrader is given one upgrade, to version 1.
            var upgrader = new PreferenceDataUpgrader(gameDataFactory, games,
                new List<IPreferenceUpgrade> { new UpgradeToVersion1() });
            return new PreferencesService(new DefaultPreferenceDataFactory(gameDataFactory, games),
                new PreferenceDataLoader(new XmlSerializer(typeof(PreferenceData))), upgrader,
                new PresetNameGenerator(new PresetNameGeneratorConfig()), new PresetValidator(new PresetValidatorConfig()));
        }
    }
}
