/*
 * Exercises the preferences layer without a scene: preset validation and naming, upgrading older
 * data, and replacing a file that is too old. The service tests build a preferences service on the
 * real preferences file and then check what it returns, or read the saved XML back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata;
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Metadata.Game;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Preferences.Upgrades;
using Assets.DiceApp.Scripts.Presentation.Table;
using UnityEngine.StandIn;
using Xunit;

namespace DiceApp.Tests
{
    public class PreferencesTests
    {
        private static readonly DieType[] GenesysDice =
            { DieType.Boost, DieType.Setback, DieType.Ability, DieType.Difficulty, DieType.Proficiency, DieType.Challenge };

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a reset driver and
        /// no preferences file.
        /// </summary>
        public PreferencesTests()
        {
            Driver.Reset();
            TestSetup.DeletePreferences();
        }

        /// <summary>
        /// Reads what was written to disk, rather than asking the service, so the tests check the
        /// saved file itself.
        /// </summary>
        private static PreferenceData ReadSaved()
        {
            using (var reader = new StreamReader(TestSetup.PreferencesFile))
            {
                return (PreferenceData)new XmlSerializer(typeof(PreferenceData)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Each row breaks one condition of the valid last row, against a limit of 8 characters and
        /// 2 presets: two presets already saved, an empty name, a nine-character name, or no dice.
        /// </summary>
        [Theory]
        [InlineData(2, "NAME", 1, PresetValidationResult.NoAvailablePresets)]
        [InlineData(1, "", 1, PresetValidationResult.NameIsEmpty)]
        [InlineData(1, "NINECHARS", 1, PresetValidationResult.NameIsTooLong)]
        [InlineData(1, "EIGHTCHR", 0, PresetValidationResult.ContainsNoDice)]
        [InlineData(1, "EIGHTCHR", 1, PresetValidationResult.Valid)]
        public void ValidatorGivesThePresetsProblemOrValid(int existingCount, string name, int diceCount, PresetValidationResult expected)
        {
            var validator = new PresetValidator(new PresetValidatorConfig { MaxNameCharacters = 8, MaxPresets = 2 });
            var preset = new PresetData { Name = name };
            preset.Dice.AddRange(Enumerable.Repeat(DieType.D6, diceCount));
            var existing = Enumerable.Range(0, existingCount).Select(i => new PresetData { Name = "P" + i }).ToList();

            Assert.Equal(expected, validator.Validate(preset, existing));
        }

        [Fact]
        public void AFullPresetListStillLetsAPresetBeOverwritten()
        {
            var service = TestSetup.CreatePreferencesService();
            service.LoadOrCreateDefault();
            // Fills the default preset limit with P1, P2, and so on. The test relies on that limit
            // being at least five, so that P5 exists.
            for (int i = 1; i <= new PresetValidatorConfig().MaxPresets; i++)
            {
                Assert.Equal(PresetValidationResult.Valid, service.SetCurrentGamePreset("P" + i, PresetColor.Red, new[] { DieType.D6 }));
            }

            Assert.Equal(PresetValidationResult.NoAvailablePresets, service.SetCurrentGamePreset("NEW", PresetColor.Red, new[] { DieType.D6 }));
            // "p5" matches the saved P5 whatever the case. It is therefore an overwrite, which the
            // full list allows, and it replaces the dice with a D20.
            Assert.Equal(PresetValidationResult.Valid, service.SetCurrentGamePreset("p5", PresetColor.Blue, new[] { DieType.D20 }));
            Assert.Equal(new[] { DieType.D20 }, service.GetCurrentGamePresetDiceFor("p5"));
        }

        [Fact]
        public void NameGeneratorSkipsTakenNamesWhateverTheirCase()
        {
            var generator = new PresetNameGenerator(new PresetNameGeneratorConfig());

            // Names are PRESET plus a two-digit number, and the first free number wins. preset02
            // and PRESET01 are both taken, so the result is PRESET03, and Preset04 plays no part.
            // With 01 to 98 taken, the result is 99.
            Assert.Equal("PRESET01", generator.GenerateNameNotContainedIn(new string[0]));
            Assert.Equal("PRESET03", generator.GenerateNameNotContainedIn(new[] { "preset02", "PRESET01", "Preset04" }));
            Assert.Equal("PRESET99", generator.GenerateNameNotContainedIn(Enumerable.Range(1, 98).Select(i => "PRESET" + i.ToString("00"))));
        }

        [Fact]
        public void UpgraderAddsMissingGamesAndBringsTheFormatToTheLatest()
        {
            var container = new MetadataContainerProvider();
            var games = new GameMetadataProvider(container);
            // Built from real metadata providers and a single upgrade step, UpgradeToVersion1.
            var upgrader = new PreferenceDataUpgrader(new DefaultGamePreferenceDataFactory(games, new DieMetadataProvider(container)),
                games, new List<IPreferenceUpgrade> { new UpgradeToVersion1() });
            var data = new PreferenceData { FormatVersion = 1 };
            data.GameDatas.Add(new GameData { GameCode = GameCode.ExampleDice, WallpaperCode = WallpaperCode.Felt });
            data.GameDatas[0].ActiveDieTypes.Add(DieType.D20);

            // Version 1 data with only ExampleDice gains a Genesys entry with its default dice.
            // The ExampleDice entry keeps its own dice and wallpaper.
            upgrader.Upgrade(data);

            Assert.Equal(PreferenceData.LatestFormatVersion, data.FormatVersion);
            Assert.Equal(new[] { GameCode.ExampleDice, GameCode.Genesys }, data.GameDatas.Select(game => game.GameCode));
            Assert.Equal(new[] { DieType.D20 }, data.GameDatas[0].ActiveDieTypes);
            Assert.Equal(WallpaperCode.Felt, data.GameDatas[0].WallpaperCode);
            Assert.Equal(GenesysDice, data.GameDatas[1].ActiveDieTypes);
        }

        [Fact]
        public void TooOldPreferencesAreReplacedByDefaults()
        {
            // Format version 0 is treated as too old: it is discarded rather than upgraded, even
            // though it records a chosen game.
            File.WriteAllText(TestSetup.PreferencesFile,
                "<?xml version=\"1.0\"?><PreferenceData><FormatVersion>0</FormatVersion><HasChosenGame>true</HasChosenGame></PreferenceData>");
            var service = TestSetup.CreatePreferencesService();

            service.LoadOrCreateDefault();

            Assert.False(service.GetHasChosenGame());
            Assert.Equal(new[] { DieType.D6, DieType.D20 }, service.GetCurrentGameActiveDieTypes());
            // The defaults are written back, with both games present.
            var saved = ReadSaved();
            Assert.False(saved.HasChosenGame);
            Assert.Equal(2, saved.GameDatas.Count);
        }
    }
}
