/*
 * Keeps the in-memory preferences and exposes reads and changes to them. LoadOrCreateDefault must
 * run first. Every per-game call goes through GetCurrentGameData, which needs a GameData for the
 * current game code. Preset calls combine the name generator, the validator and the preset list
 * held in the current game's data.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.Table;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Preferences
{
    public class PreferencesService
    {
        private readonly PreferenceDataLoader preferenceDataLoader;
        private readonly DefaultPreferenceDataFactory defaultPreferenceDataFactory;
        private readonly PresetNameGenerator presetNameGenerator;
        private readonly PresetValidator presetValidator;
        private readonly PreferenceDataUpgrader preferenceDataUpgrader;
        /// <summary>
        /// Placeholder until LoadOrCreateDefault replaces it; its GameDatas list is empty, so
        /// per-game accessors throw if used before loading.
        /// </summary>
        private PreferenceData preferenceData = new PreferenceData();

        public PreferencesService
        (
            DefaultPreferenceDataFactory defaultPreferenceDataFactory,
            PreferenceDataLoader preferenceDataLoader,
            PreferenceDataUpgrader preferenceDataUpgrader,
            PresetNameGenerator presetNameGenerator,
            PresetValidator presetValidator
        )
        {
            this.defaultPreferenceDataFactory = defaultPreferenceDataFactory;
            this.preferenceDataLoader = preferenceDataLoader;
            this.presetNameGenerator = presetNameGenerator;
            this.presetValidator = presetValidator;
            this.preferenceDataUpgrader = preferenceDataUpgrader;
        }

        /// <summary>
        /// Returns a copy, so callers can change the list without touching stored preferences.
        /// </summary>
        public List<DieType> GetCurrentGameActiveDieTypes()
        {
            return GetCurrentGameData().ActiveDieTypes.ToList();
        }

        public void SetCurrentGameActiveDieTypes(IEnumerable<DieType> dieTypes)
        {
            // Replaces the contents in place rather than the list itself, since the property's
            // setter is private.
            GetCurrentGameData().ActiveDieTypes.Clear();
            GetCurrentGameData().ActiveDieTypes.AddRange(dieTypes);
        }

        /// <summary>
        /// A loaded file is kept only if it deserialized and its FormatVersion is at least the
        /// minimum; it is then upgraded and written back at once. A missing file, a failed read
        /// (null) or a version such as 0 all fall through to defaults, which overwrite whatever
        /// file was there.
        /// </summary>
        public void LoadOrCreateDefault()
        {
            if (preferenceDataLoader.Exists())
            {
                preferenceData = preferenceDataLoader.Load();

                if (preferenceData != null && preferenceData.FormatVersion >= PreferenceData.MinimumFormatVersion)
                {
                    preferenceDataUpgrader.Upgrade(preferenceData);
                    preferenceDataLoader.Save(preferenceData);
                    Debug.Log("Loaded preferences.");
                    return;
                }
            }
            else
            {
                Debug.Log("Preferences not found.");
            }

            Debug.Log("Creating default preferences.");
            preferenceData = defaultPreferenceDataFactory.Create();
            preferenceDataLoader.Save(preferenceData);
        }

        /// <summary>
        /// Writes the whole in-memory state; none of the setters persist on their own.
        /// </summary>
        public void Save()
        {
            preferenceDataLoader.Save(preferenceData);
        }

        /// <summary>
        /// Uses First, so it throws InvalidOperationException if no GameData carries the current
        /// game code. The upgrader adds missing games on load, but SetCurrentGame stores any code
        /// without looking at GameDatas.
        /// </summary>
        private GameData GetCurrentGameData()
        {
            return preferenceData.GameDatas.First(gamePreferenceData => gamePreferenceData.GameCode == preferenceData.CurrentGameCode);
        }

        /// <summary>
        /// Evaluated lazily over the live preset list, so it reflects later changes and must not be
        /// enumerated while that list is being changed.
        /// </summary>
        public IEnumerable<string> GetCurrentGamePresetNames()
        {
            return GetCurrentGameData().Presets.Select(preset => preset.Name);
        }

        /// <summary>
        /// Matches the exact, case-sensitive name and throws InvalidOperationException if none
        /// matches.
        /// </summary>
        public PresetColor GetCurrentGamePresetColorFor(string presetName)
        {
            return GetCurrentGameData().Presets.First(preset => preset.Name == presetName).Color;
        }

        /// <summary>
        /// Returns the stored Dice list itself, not a copy.
        /// </summary>
        public IEnumerable<DieType> GetCurrentGamePresetDiceFor(string presetName)
        {
            return GetCurrentGameData().Presets.First(preset => preset.Name == presetName).Dice;
        }

        /// <summary>
        /// Ignores case, so with a preset named Attack the name ATTACK counts as taken.
        /// </summary>
        public bool IsPresetNameAvailableInCurrentGame(string name)
        {
            return !GetCurrentGamePresetNames().Any(x => x.Equals(name, System.StringComparison.InvariantCultureIgnoreCase));
        }

        public string GenerateAvailablePresetNameForCurrentGame()
        {
            return presetNameGenerator.GenerateNameNotContainedIn(GetCurrentGamePresetNames());
        }

        /// <summary>
        /// Dice are stored sorted by enum value. The validator sees every other preset except the
        /// one with this name, ignoring case, so overwriting never hits the count limit. With
        /// MaxPresets 99 and 99 presets stored, a new name returns NoAvailablePresets, while
        /// reusing a stored name is checked against 98.
        /// </summary>
        public PresetValidationResult SetCurrentGamePreset(string presetName, PresetColor presetColor, IEnumerable<DieType> dieTypes)
        {
            var preset = new PresetData()
            {
                Name = presetName, 
                Color = presetColor
            };

            preset.Dice.AddRange(dieTypes.OrderBy(x => x));

            var validationResult = presetValidator.Validate(preset, GetCurrentGameData().Presets.Where(p => !p.Name.Equals(presetName, System.StringComparison.InvariantCultureIgnoreCase)).ToList());
            if (validationResult != PresetValidationResult.Valid)
            {
                return validationResult;
            }

            SetGamePresetInternal(preset);
            return PresetValidationResult.Valid;
        }

        private void SetGamePresetInternal(PresetData preset)
        {
            var gameData = GetCurrentGameData();
            // Case-insensitive like the validation filter, so saving attack replaces Attack and
            // the stored name takes the new casing.
            var existingPreset = gameData.Presets.FirstOrDefault(p => p.Name.Equals(preset.Name, System.StringComparison.InvariantCultureIgnoreCase));

            if (existingPreset == null)
            {
                GetCurrentGameData().Presets.Add(preset);
            }
            else
            {
                // Inserting before the old entry and then removing it keeps the preset at the same
                // position. Remove finds the old object by reference, since PresetData does not
                // override Equals.
                var index = gameData.Presets.IndexOf(existingPreset);
                gameData.Presets.Insert(index, preset);
                gameData.Presets.Remove(existingPreset);
            }
        }
        
        public void RemoveCurrentGamePreset(string presetName)
        {
            // Exact, case-sensitive match; when nothing matches, FirstOrDefault gives null and the
            // list is left as it was.
            var foundPreset = GetCurrentGameData().Presets.FirstOrDefault(p => p.Name == presetName);
            GetCurrentGameData().Presets.Remove(foundPreset);
        }

        public void SetPresetsAreVisible(bool value)
        {
            preferenceData.PresetsAreVisible = value;
        }

        public bool GetPresetsAreVisible()
        {
            return preferenceData.PresetsAreVisible;
        }

        public void SetCurrentGame(GameCode gameCode)
        {
            preferenceData.CurrentGameCode = gameCode;
        }

        public GameCode GetCurrentGame()
        {
            return preferenceData.CurrentGameCode;
        }

        public bool GetResultsAreVisible()
        {
            return preferenceData.ResultsAreVisible;
        }

        public void SetResultsAreVisible(bool value)
        {
            preferenceData.ResultsAreVisible = value;
        }

        public bool GetRadialMenuIsEnabled()
        {
            return preferenceData.RadialMenuIsEnabled;
        }

        public void SetRadialMenuIsEnabled(bool value)
        {
            preferenceData.RadialMenuIsEnabled = value;
        }

        public float GetShakeSensativity()
        {
            return preferenceData.ShakeSensativity;
        }

        public void SetShakeSensativity(float value)
        {
            preferenceData.ShakeSensativity = value;
        }

        /// <summary>
        /// Shake counts as off only when sensitivity is zero or below; the default of 0.5 counts as
        /// on.
        /// </summary>
        public bool GetIsShakeEnabled()
        {
            return preferenceData.ShakeSensativity > 0f;
        }

        public float GetVolume()
        {
            return preferenceData.Volume;
        }

        public void SetVolume(float value)
        {
            // No range is enforced here; AudioPlayer passes this value straight to MasterAudio as
            // the master volume.
            preferenceData.Volume = value;
        }

        public bool GetAutoHideRadialMenuIsEnabled()
        {
            return preferenceData.AutoHideRadialMenuIsEnabled;
        }

        public void SetAutoHideRadialMenuIsEnabled(bool value)
        {
            preferenceData.AutoHideRadialMenuIsEnabled = value;
        }

        public bool GetExampleSubtractMisses()
        {
            return preferenceData.ExampleSubtractMisses;
        }

        public void SetExampleSubtractMisses(bool value)
        {
            preferenceData.ExampleSubtractMisses = value;
        }

        public bool GetGenesysAddSuccessForTriumph()
        {
            return preferenceData.GenesysAddSuccessForTriumph;
        }

        public void SetGenesysAddSuccessForTriumph(bool value)
        {
            preferenceData.GenesysAddSuccessForTriumph = value;
        }

        public bool GetGenesysAddFailureForDespair()
        {
            return preferenceData.GenesysAddFailureForDespair;
        }

        public void SetGenesysAddFailureForDespair(bool value)
        {
            preferenceData.GenesysAddFailureForDespair = value;
        }

        public bool GetGenesysSubtractFailures()
        {
            return preferenceData.GenesysSubtractFailures;
        }

        public void SetGenesysSubtractFailures(bool value)
        {
            preferenceData.GenesysSubtractFailures = value;
        }

        public bool GetGenesysSubtractThreats()
        {
            return preferenceData.GenesysSubtractThreats;
        }

        public void SetGenesysSubtractThreats(bool value)
        {
            preferenceData.GenesysSubtractThreats = value;
        }

        /// <summary>
        /// Sound pack and wallpaper are kept per game, so these follow whichever game is current.
        /// </summary>
        public SoundPackCode GetCurrentGameSoundPack()
        {
            return GetCurrentGameData().SoundPackCode;
        }

        public void SetCurrentGameSoundPack(SoundPackCode value)
        {
            GetCurrentGameData().SoundPackCode = value;
        }

        public WallpaperCode GetCurrentGameWallpaper()
        {
            return GetCurrentGameData().WallpaperCode;
        }

        public void SetCurrentGameWallpaper(WallpaperCode value)
        {
            GetCurrentGameData().WallpaperCode = value;
        }

        public bool GetHasChosenGame()
        {
            return preferenceData.HasChosenGame;
        }

        public void SetHasChosenGame(bool value)
        {
            preferenceData.HasChosenGame = value;
        }
    }
}
