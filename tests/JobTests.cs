/*
 * Runs the app's user jobs end to end in the Main scene, using the SceneTest helpers to click,
 * tap, drag, hold, slide and type on objects found by hierarchy path. Simulated time is advanced
 * between steps so that rolls, fades and dialogs can finish. Each test then checks three things:
 * what is shown, the dice presenters' states and results, and what was written to the saved
 * preferences file. StartApp takes an optional game and a callback that seeds preferences before
 * the app loads. TakeSounds returns the sounds logged since its last call and clears them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.ChooseDiceDialog;
using Assets.DiceApp.Scripts.Presentation.Die;
using Assets.DiceApp.Scripts.Presentation.Table;
using DiceApp.Example;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace DiceApp.Tests
{
    // One test a job of the app, each through the Main scene as a user would use it.
    public class JobTests : SceneTest
    {
        private const string Navigation = "Canvas/Main/NavigationButton";
        private const string Roll = "Canvas/Main/RollButton";
        /// <summary>
        /// This path and the two below end in a slash, so child names are appended to them
        /// directly.
        /// </summary>
        private const string Actions = "Canvas/Main/ActionBar/";
        private const string PresetButton = "Canvas/Main/PresetsBar/Bar/Content/PresetButton(Clone)";
        private const string CreatePreset = "Canvas/CreatePreset/";
        private const string Settings = "Canvas/Settings/";

        /// <summary>
        /// These are the Genesys dice bar buttons in the order the bar shows them by default.
        /// </summary>
        private static readonly string[] GenesysButtons =
            { "BoostButton", "SetbackButton", "AbilityButton", "DifficultyButton", "ProficiencyButton", "ChallengeButton" };

        /// <summary>
        /// DiceBar ends in a slash, so it is trimmed before lookup. The result lists only the
        /// active children, in hierarchy order, so a hidden button is left out.
        /// </summary>
        private static string[] DiceBarButtons()
        {
            return Find(DiceBar.TrimEnd('/')).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
        }

        /// <summary>
        /// The table's current wallpaper, as the name of the texture on the table mesh's material.
        /// </summary>
        private static string TableTexture => Config.TablePresenter.MeshRenderer.material.mainTexture.name;

        /// <summary>
        /// Lists the dice in table order, so assertions can compare it to an ordered array.
        /// </summary>
        private static IEnumerable<DiePresenter> Selected => Dice.Where(die => die.IsSelected);

        /// <summary>
        /// Each click is followed by 0.1 s so that the button presses stay separate. The last half
        /// second lets the new dice settle before the caller counts them.
        /// </summary>
        private static void AddDice(params string[] buttons)
        {
            foreach (var button in buttons)
            {
                Click(DiceBar + button + "Button", 0.1f);
            }
            Driver.RunSeconds(0.5f);
        }

        private static void OpenFromDrawer(string button)
        {
            Click(Navigation);
            Click(Drawer + button);
        }

        /// <summary>
        /// Single throws unless the saved preferences hold exactly one entry for the game, so a
        /// duplicated or missing entry fails the test here.
        /// </summary>
        private static GameData SavedGame(GameCode game)
        {
            return SavedPreferences().GameDatas.Single(data => data.GameCode == game);
        }

        [Fact]
        public void Job01_StartShowsTheSplashThenChooseGameOnTheFirstRunAndMainOnLaterRuns()
        {
            Driver.LoadScene(Scenes.Splash);
            Driver.RunFrames(1);
            Assert.True(IsActive("Canvas/Splash/Title"));
            // 2.5 s is enough for the splash to hand over. On a first run it goes to ChooseGame,
            // which offers no Up button because there is nothing to go back to.
            Driver.RunSeconds(2.5f);
            Assert.True(IsActive("Canvas/ChooseGame"));
            Assert.False(IsActive(MainScreen));
            Assert.False(IsActive("Canvas/ChooseGame/UpButton"));

            // The second game button is Genesys, as the dice bar checked after the restart shows.
            Click("Canvas/ChooseGame/Content/GameButton(Clone)#2");
            Assert.True(IsActive(MainScreen));
            Assert.True(SavedPreferences().HasChosenGame);

            // Reset and reload act as a second run. Only the saved HasChosenGame flag can send the
            // splash straight to Main now.
            Driver.Reset();
            Driver.LoadScene(Scenes.Splash);
            Driver.RunSeconds(2.5f);
            Assert.True(IsActive(MainScreen));
            Assert.False(IsActive("Canvas/ChooseGame"));
            Assert.Equal(GenesysButtons, DiceBarButtons());
        }

        [Fact]
        public void Job02_ChoosingAGameSwitchesDiceBarPresetsWallpaperSoundPackAndDrawerImage()
        {
            // The callback seeds ExampleDice with a Felt wallpaper, the Retro pack and a preset,
            // so that each of them visibly changes when the game is switched.
            StartApp(GameCode.ExampleDice, preferences =>
            {
                preferences.SetCurrentGameWallpaper(WallpaperCode.Felt);
                preferences.SetCurrentGameSoundPack(SoundPackCode.Retro);
                preferences.SetCurrentGamePreset("MINE", PresetColor.Red, new[] { DieType.D6 });
            });
            Assert.Equal("MINE", TextAt(PresetButton + "/Text"));
            Assert.Equal("Textures/Wallpapers/Felt", TableTexture);

            OpenFromDrawer("ChangeGameButton");
            // Opening ChooseGame already plays a sound from the current game's pack, Retro.
            Assert.Contains("[sound] Retro_", TakeSounds());
            Click("Canvas/ChooseGame/Content/GameButton(Clone)#2");

            Assert.True(IsActive(MainScreen));
            Assert.Equal(GenesysButtons, DiceBarButtons());
            // Genesys has no presets of its own, so no preset button is shown.
            Assert.False(IsActive(PresetButton));
            Assert.Equal("Textures/Wallpapers/Example", TableTexture);
            Assert.Contains("[sound] Standard_ChooseGame", TakeSounds());
            Click(Navigation);
            Assert.Equal("Sprites/Games/Genesys", Find(Drawer + "GameImage").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void Job03_DiceBarAddsDiceUpToTheLimitThenOpensTheDiceLimitDialog()
        {
            StartApp();
            AddDice("D20");
            Assert.Equal(new[] { DieType.D20 }, Dice.Select(die => die.DieType));

            // One D20 plus max - 1 D6s fills the table exactly. For example, a limit of 10 gives 1
            // + 9 = 10 dice with no dialog.
            int max = Config.DiceRollerPresenter.MaxDiceCount;
            AddDice(Enumerable.Repeat("D6", max - 1).ToArray());
            Assert.Equal(max, Dice.Count);
            Assert.False(IsActive("Canvas/DiceLimit"));

            // One click past the limit opens the dialog and adds no die.
            Click(DiceBar + "D6Button");
            Assert.True(IsActive("Canvas/DiceLimit"));
            Assert.Equal(max, Dice.Count);
            Click("Canvas/DiceLimit/Scrim");
            Assert.False(IsActive("Canvas/DiceLimit"));
        }

        [Fact]
        public void Job04_ChooseDiceDialogSetsTheDiceTheBarShows()
        {
            StartApp();
            Click("Canvas/Main/DiceBar/ChooseDiceButton");
            // The toggles list the game's die types in order, all on by default for ExampleDice.
            var toggles = Find("Canvas/ChooseDice/Content").GetComponentsInChildren<DieTogglePresenter>();
            Assert.Equal(new[] { DieType.D6, DieType.D20 }, toggles.Select(toggle => toggle.DieType));
            Assert.All(toggles, toggle => Assert.True(toggle.Toggle.isOn));

            // The first toggle is the D6: turning it off leaves only the D20 button on the bar.
            Click("Canvas/ChooseDice/Content/DieToggle(Clone)#1");
            Assert.Equal(new[] { "D20Button" }, DiceBarButtons());
            // A toggle's own OnValueChanged, for a toggle wired to it, hands the change on as well.
            toggles[0].OnValueChanged(true);
            Assert.Equal(new[] { "D6Button", "D20Button" }, DiceBarButtons());
            // The D6 is turned off again so that the saved choice, written on close, is D20 only.
            toggles[0].OnValueChanged(false);
            Click("Canvas/ChooseDice/Scrim");

            Assert.False(IsActive("Canvas/ChooseDice"));
            Assert.Equal(new[] { DieType.D20 }, SavedGame(GameCode.ExampleDice).ActiveDieTypes);
        }

        /// <summary>
        /// Each Genesys total is computed from the dice's own results and compared with the results
        /// bar. A Triumph counts as a success and a Despair as a failure. Opposed pairs are netted
        /// and clipped at zero. Example: 2 Success + 1 Triumph against 2 Failure shows Success 1
        /// and Failure 0, while the Triumph still shows as 1.
        /// </summary>
        private static void AssertResultsBarShowsGenesysTotalsOf(IEnumerable<DiePresenter> dice)
        {
            int Sum(DieResultType type) => dice.Sum(die => ResultOf(die, type));
            int success = Sum(DieResultType.Success) + Sum(DieResultType.Triumph);
            int failure = Sum(DieResultType.Failure) + Sum(DieResultType.Despair);
            int advantage = Sum(DieResultType.Advantage), threat = Sum(DieResultType.Threat);
            Assert.Equal(Math.Max(success - failure, 0), Shown(DieResultType.Success));
            Assert.Equal(Math.Max(failure - success, 0), Shown(DieResultType.Failure));
            Assert.Equal(Math.Max(advantage - threat, 0), Shown(DieResultType.Advantage));
            Assert.Equal(Math.Max(threat - advantage, 0), Shown(DieResultType.Threat));
            Assert.Equal(Sum(DieResultType.Triumph), Shown(DieResultType.Triumph));
            Assert.Equal(Sum(DieResultType.Despair), Shown(DieResultType.Despair));
        }

        [Fact]
        public void Job05_RollButtonRollsAllDiceAShakeTheSelectedOnesAndTheResultsBarShowsTheTotals()
        {
            StartApp(GameCode.Genesys);
            // A shake with no dice rolls nothing, and the dice bar goes on adding dice.
            TakeSounds();
            Commands.Shake();
            Assert.DoesNotContain("RollDice", TakeSounds());
            AddDice("Proficiency", "Proficiency", "Challenge", "Challenge", "Ability", "Difficulty");
            Assert.Equal(6, Dice.Count);

            Click(Roll, 0.1f);
            Assert.All(Dice, die => Assert.Equal(DieStateCode.Rolling, die.CurrentState));
            // The results display stays hidden while any die is rolling. It comes back once all of
            // them are aligning.
            Assert.False(IsActive("Canvas/Main/ResultsBar/Bar/Display"));
            Driver.RunSeconds(3f);
            Assert.All(Dice, die => Assert.Equal(DieStateCode.Aligning, die.CurrentState));
            AssertResultsBarShowsGenesysTotalsOf(Dice);

            var chosen = Dice[0];
            var others = Dice.Skip(1).ToList();
            var otherFaces = others.Select(die => die.ResultFace).ToList();
            // With one die selected, a shake rolls only that die. The other dice keep their faces,
            // and the results bar totals only the selection.
            TapDie(chosen);
            Commands.Shake();
            Assert.Equal(DieStateCode.Rolling, chosen.CurrentState);
            Assert.All(others, die => Assert.Equal(DieStateCode.Aligning, die.CurrentState));
            Driver.RunSeconds(3f);
            Assert.Equal(otherFaces, others.Select(die => die.ResultFace));
            AssertResultsBarShowsGenesysTotalsOf(new[] { chosen });
        }

        [Fact]
        public void Job06_TapsDoubleTapsTraceResultsTableAndDeselectButtonChangeTheSelection()
        {
            StartApp(GameCode.Genesys);
            AddDice("Ability", "Ability", "Difficulty", "Difficulty");
            var dice = Dice;

            // A single tap selects one die and shows its selection ring. A tap on the empty table
            // clears the selection.
            TapDie(dice[0]);
            Assert.Equal(new[] { dice[0] }, Selected);
            Assert.True(dice[0].SelectionRing.activeSelf);
            TapTable();
            Assert.Empty(Selected);

            // A double tap on a Difficulty die selects both Difficulty dice, the dice of its type.
            TapDie(dice[2], 2);
            Assert.Equal(new[] { dice[2], dice[3] }, Selected);
            Click(Actions + "DeselectButton");
            Assert.Empty(Selected);

            DragTable(new Vector2(100f, 200f), new Vector2(980f, 1700f), dice[1], dice[3]);
            Assert.Equal(new[] { dice[1], dice[3] }, Selected);
            TapTable();

            // A result shown by some of the dice (rolled until there is one): its button selects those.
            DieResultType? type = null;
            // The search needs a result type that the bar shows and that some, but not all, dice
            // carry, so that its button picks out a proper subset. It rolls up to ten times, 3 s
            // each, until such a type appears. Otherwise the assertion below fails.
            for (int roll = 0; roll < 10 && type == null; roll++)
            {
                type = Enum.GetValues<DieResultType>().Cast<DieResultType?>()
                    .FirstOrDefault(t => Shown(t.Value) > 0 && dice.Count(die => ResultOf(die, t.Value) > 0) < dice.Count);
                if (type == null)
                {
                    Click(Roll, 3f);
                }
            }
            Assert.NotNull(type);
            Click(Results + type + "Result");
            // The result button selects exactly the dice with that result, in table order.
            Assert.Equal(dice.Where(die => ResultOf(die, type.Value) > 0), Selected);
        }

        [Fact]
        public void Job07_RemoveTakesTheSelectedDiceElseAllDice()
        {
            StartApp();
            AddDice("D6", "D6", "D20");
            var dice = Dice;

            // With a die selected, Remove takes only that die. With none selected, it takes all
            // the dice, and the button then hides.
            TapDie(dice[1]);
            Click(Actions + "RemoveButton");
            Assert.Equal(new[] { dice[0], dice[2] }, Dice);

            Click(Actions + "RemoveButton");
            Assert.Empty(Dice);
            Assert.False(IsActive(Actions + "RemoveButton"));
        }

        [Fact]
        public void Job08_ExplodeRollsOneNewDieForTheSelectedExplodableDie()
        {
            StartApp();
            AddDice("D6", "D6");
            var die = Dice[0];
            TapDie(die);
            Click(Actions + "ModifyButton");
            // Setting the face to 6, the D6's highest face, makes the die explodable.
            Click("Canvas/ModifyResultsDialog/Content/Face6Button");
            Assert.True(die.IsExplodable);

            // Exploding appends one new D6 that starts rolling. The exploded die stays put, is
            // deselected and cannot explode again.
            Click(Actions + "ExplodeButton", 0.1f);
            Assert.Equal(3, Dice.Count);
            Assert.Equal(DieType.D6, Dice[2].DieType);
            Assert.Equal(DieStateCode.Rolling, Dice[2].CurrentState);
            Assert.Equal(DieStateCode.Aligning, die.CurrentState);
            Assert.False(die.IsSelected);
            Assert.False(die.IsExplodable);
            Driver.RunSeconds(3f);
            Assert.All(Dice, d => Assert.Equal(DieStateCode.Aligning, d.CurrentState));
        }

        [Fact]
        public void Job09_ModifyResultsSetsTheChosenFaceOnTheSelectedDiceOfOneType()
        {
            StartApp();
            AddDice("D6", "D6", "D20");
            var dice = Dice;
            int d20Face = dice[2].ResultFace;
            // Mixing a D6 and a D20 in the selection hides Modify. A second tap on the D20
            // deselects it, which leaves two D6s.
            TapDie(dice[0]);
            TapDie(dice[2]);
            Assert.False(IsActive(Actions + "ModifyButton"));
            TapDie(dice[2]);
            TapDie(dice[1]);

            Click(Actions + "ModifyButton");
            // The dialog offers one button per face, six for a D6.
            Assert.Equal(6, Find("Canvas/ModifyResultsDialog/Content").transform.childCount);
            Click("Canvas/ModifyResultsDialog/Content/Face3Button");

            Assert.False(IsActive("Canvas/ModifyResultsDialog"));
            Assert.Equal(new[] { 3, 3 }, dice.Take(2).Select(die => ResultOf(die, DieResultType.Number)));
            Assert.Equal(d20Face, dice[2].ResultFace);
            // The bar totals the selected dice only: 3 + 3 = 6, with the D20 left out.
            Assert.Equal(6, Shown(DieResultType.Number));
        }

        [Fact]
        public void Job09_ModifyResultsOffersEachDifferentFaceOnce()
        {
            StartApp(GameCode.Genesys);
            AddDice("Setback");
            TapDie(Dice[0]);

            Click(Actions + "ModifyButton");
            var faces = Find("Canvas/ModifyResultsDialog/Content").transform.Cast<Transform>().Select(face => face.name);
            // Faces repeated on the die get one button each, so this die offers three.
            Assert.Equal(new[] { "Face1Button", "Face3Button", "Face5Button" }, faces);
        }

        [Fact]
        public void Job10_DraggedDieIsLiftedAndDroppedUnderTheFingerAndTheDiceRealign()
        {
            StartApp();
            AddDice("D6", "D6", "D20");
            var die = Dice[0];
            var target = new Vector2(300f, 500f);

            Assert.True(DragDie(die, target));

            Assert.All(Dice, d => Assert.Equal(DieStateCode.Aligning, d.CurrentState));
            // The drop lands within 64 px of the finger. After the realignment, no two dice
            // centres are closer than 127 px.
            Assert.True((Lookup.ScreenPositionOf(die) - target).magnitude < 64f);
            var positions = Dice.Select(Lookup.ScreenPositionOf).ToList();
            for (int i = 0; i < positions.Count; i++)
            {
                for (int j = i + 1; j < positions.Count; j++)
                {
                    Assert.True((positions[i] - positions[j]).magnitude >= 127f, "dice overlap");
                }
            }
        }

        [Fact]
        public void Job11_PresetsAreCreatedRefusedOverwrittenTappedAndDeleted()
        {
            StartApp();
            AddDice("D6", "D20");
            Click("Canvas/Main/PresetsBar/Bar/CreatePresetButton");
            // The name field starts with the first generated name that is free.
            Assert.Equal("PRESET01", Find(CreatePreset + "NameInputField").GetComponent<InputField>().text);
            Type(CreatePreset + "NameInputField", "");
            Click(CreatePreset + "CreateButton");
            Assert.True(IsActive("Canvas/FailedPreset"));
            Assert.Contains("name", TextAt("Canvas/FailedPreset/MessageText"));
            Click("Canvas/FailedPreset/Scrim");

            Type(CreatePreset + "NameInputField", "DUO");
            // The third colour toggle is saved as Yellow.
            Click(CreatePreset + "Colors/ColorToggle(Clone)#3");
            Click(CreatePreset + "CreateButton");
            Assert.False(IsActive("Canvas/CreatePreset"));
            Assert.Equal("DUO", TextAt(PresetButton + "/Text"));
            var preset = SavedGame(GameCode.ExampleDice).Presets.Single();
            Assert.Equal(PresetColor.Yellow, preset.Color);
            Assert.Equal(new[] { DieType.D6, DieType.D20 }, preset.Dice);

            // Tapping a preset adds its dice after the dice already on the table, here doubling
            // the pair.
            Click(PresetButton);
            Assert.Equal(new[] { DieType.D6, DieType.D20, DieType.D6, DieType.D20 }, Dice.Select(die => die.DieType));

            // The new preset takes only the selected die, Dice[3], a D20. The lower-case name
            // still matches DUO, so the app asks to overwrite it.
            TapDie(Dice[3]);
            Click("Canvas/Main/PresetsBar/Bar/CreatePresetButton");
            Type(CreatePreset + "NameInputField", "duo");
            Click(CreatePreset + "CreateButton");
            Assert.True(IsActive("Canvas/OverwritePreset"));
            Click("Canvas/OverwritePreset/ConfirmButton");
            Assert.False(IsActive("Canvas/CreatePreset"));
            Assert.Equal(new[] { DieType.D20 }, SavedGame(GameCode.ExampleDice).Presets.Single().Dice);

            // An overwrite that is refused (no dice on the table) says why.
            Click(Actions + "DeselectButton");
            Click(Actions + "RemoveButton");
            Click("Canvas/Main/PresetsBar/Bar/CreatePresetButton");
            Type(CreatePreset + "NameInputField", "DUO");
            Click(CreatePreset + "CreateButton");
            Click("Canvas/OverwritePreset/ConfirmButton");
            Assert.False(IsActive("Canvas/OverwritePreset"));
            Assert.Contains("dice", TextAt("Canvas/FailedPreset/MessageText"));
            Click("Canvas/FailedPreset/Scrim");
            Click(CreatePreset + "CancelButton");

            // Holding a preset button, rather than clicking it, opens the delete dialog.
            Hold(PresetButton);
            Assert.True(IsActive("Canvas/DeletePreset"));
            Click("Canvas/DeletePreset/DeleteButton");
            Assert.False(IsActive(PresetButton));
            Assert.Empty(SavedGame(GameCode.ExampleDice).Presets);
        }

        [Fact]
        public void Job12_SettingsSwitchTheBarsRadialMenuShakeVolumeAndGenesysRulesAndAreSaved()
        {
            StartApp(GameCode.Genesys);
            AddDice("Proficiency", "Proficiency", "Challenge", "Challenge");
            OpenFromDrawer("SettingsButton");
            Assert.True(Find(Settings + "ShowPresetsToggle").GetComponent<Toggle>().isOn);
            // ShowPresets starts on, so one click hides the presets bar. The two radial menu
            // toggles start off and end on. The four Genesys rule toggles start on and end off.
            foreach (var toggle in new[] { "ShowPresets", "UseRadialMenu", "AutoHideRadialMenu", "GenesysAddSuccessForTriumph",
                "GenesysAddFailureForDespair", "GenesysSubtractFailures", "GenesysSubtractThreats" })
            {
                Click(Settings + toggle + "Toggle");
            }
            Slide(Settings + "VolumeSlider", 0.5f);
            // A shake sensitivity of 0 shows the off icon and makes a shake roll nothing, as
            // checked below.
            Slide(Settings + "ShakeSensitivitySlider", 0f);
            Assert.True(IsActive(Settings + "ShakeOffIcon"));
            Click(Settings + "UpButton");

            Assert.False(IsActive("Canvas/Main/PresetsBar/Bar"));
            Assert.False(IsActive("Canvas/Main/ActionBar"));
            // With the rule toggles off, each of the four types shows the plain sum over the dice,
            // with no netting or Triumph/Despair credit.
            foreach (var type in new[] { DieResultType.Success, DieResultType.Failure, DieResultType.Advantage, DieResultType.Threat })
            {
                Assert.Equal(Dice.Sum(die => ResultOf(die, type)), Shown(type));
            }
            Commands.Shake();
            Assert.All(Dice, die => Assert.Equal(DieStateCode.Aligning, die.CurrentState));
            var saved = SavedPreferences();
            Assert.Equal((false, true, true, 0.5f, 0f), (saved.PresetsAreVisible, saved.RadialMenuIsEnabled,
                saved.AutoHideRadialMenuIsEnabled, saved.Volume, saved.ShakeSensativity));
            Assert.Equal((false, false, false, false), (saved.GenesysAddSuccessForTriumph, saved.GenesysAddFailureForDespair,
                saved.GenesysSubtractFailures, saved.GenesysSubtractThreats));

            OpenFromDrawer("SettingsButton");
            Click(Settings + "ShowResultsToggle");
            Click(Settings + "UpButton");
            Assert.False(IsActive("Canvas/Main/ResultsBar/Bar"));
            Assert.False(SavedPreferences().ResultsAreVisible);
        }

        [Fact]
        public void Job13_RadialMenuOnTheTableRollsOrRemovesByDraggingTowardsItsButtons()
        {
            // Enabling the radial menu hides the action bar.
            StartApp(GameCode.ExampleDice, preferences => preferences.SetRadialMenuIsEnabled(true));
            AddDice("D6", "D6");
            Assert.False(IsActive("Canvas/Main/ActionBar"));
            var centre = new Vector2(540f, 960f);

            // Pressing on the table for 0.3 s opens the radial menu. Dragging 300 px down the y
            // axis from the press point rolls, and dragging the other way removes.
            Driver.PointerDown(Config.TablePresenter.gameObject, centre);
            Driver.RunSeconds(0.3f);
            Assert.True(IsActive("Canvas/RadialMenu"));
            DragTable(centre, centre + new Vector2(0f, 300f));
            Assert.All(Dice, die => Assert.Equal(DieStateCode.Rolling, die.CurrentState));
            Assert.False(IsActive("Canvas/RadialMenu"));
            Driver.RunSeconds(3f);

            DragTable(centre, centre + new Vector2(0f, -300f));
            Assert.Empty(Dice);
        }

        [Fact]
        public void Job14_ThemeScreensChooseTheWallpaperAndSoundPackAndShowTheCurrentTheme()
        {
            StartApp();
            OpenFromDrawer("ThemeButton");
            // The second wallpaper toggle is Felt, and the second sound pack toggle is Retro.
            Click("Canvas/ChooseWallpaper/Content/WallpaperToggle(Clone)#2");
            Assert.Equal("Textures/Wallpapers/Felt", TableTexture);

            Click("Canvas/ChooseWallpaper/SoundPacksButton");
            Click("Canvas/ChooseSoundPack/Content/SoundPackToggle(Clone)#2");
            // Clears the sounds from the pack choice so far. Going up then plays a sound from the
            // new Retro pack.
            TakeSounds();
            Click("Canvas/ChooseSoundPack/UpButton");

            Assert.True(IsActive("Canvas/Theme"));
            Assert.Equal("Example Dice", TextAt("Canvas/Theme/CurrentGameText"));
            Assert.Equal("Green Felt", TextAt("Canvas/Theme/WallpaperNameText"));
            Assert.Equal("Retro", TextAt("Canvas/Theme/SoundPackNameText"));
            Assert.Contains("[sound] Retro_", TakeSounds());
            var saved = SavedGame(GameCode.ExampleDice);
            Assert.Equal((WallpaperCode.Felt, SoundPackCode.Retro), (saved.WallpaperCode, saved.SoundPackCode));
        }

        [Fact]
        public void Job15_DrawerOpensEachScreenAndTheBackKeyClosesTheTopDialogOrGoesUp()
        {
            StartApp();
            Click(Navigation);
            Assert.True(IsActive("Canvas/NavigationDrawer"));
            Back();
            Assert.False(IsActive("Canvas/NavigationDrawer"));
            Assert.True(IsActive(MainScreen));

            // For each drawer button: the screen it opens, with Main and the drawer hidden; then
            // the Back key returns to Main.
            foreach (var (button, screen) in new[] { ("ChangeGame", "ChooseGame"), ("Theme", "ChooseWallpaper"), ("Shop", "Shop"),
                ("Settings", "Settings"), ("Help", "Help"), ("Credits", "Credits") })
            {
                OpenFromDrawer(button + "Button");
                Assert.True(IsActive("Canvas/" + screen), screen + " is not shown");
                Assert.False(IsActive(MainScreen));
                Assert.False(IsActive("Canvas/NavigationDrawer"));
                Back();
                Assert.True(IsActive(MainScreen), "back from " + screen);
                Assert.False(IsActive("Canvas/" + screen));
            }
        }

        [Fact]
        public void Job16_ActionsPlayTheirSoundsFromTheCurrentPackAtTheSetVolume()
        {
            StartApp(GameCode.ExampleDice, preferences => preferences.SetCurrentGameSoundPack(SoundPackCode.Retro));
            // Each sound is logged with its pack prefix and the volume to two decimals. The
            // default volume is 1.00.
            Assert.Contains("[sound] Retro_Start (volume 1.00)", TakeSounds());
            AddDice("D6");
            Assert.Contains("[sound] Retro_AddDie (volume 1.00)", TakeSounds());
            TapDie(Dice[0]);
            Assert.Contains("[sound] Retro_SelectDie (volume 1.00)", TakeSounds());

            OpenFromDrawer("SettingsButton");
            Slide(Settings + "VolumeSlider", 0.5f);
            Click(Settings + "UpButton");
            TakeSounds();
            Click(Roll);
            Assert.Contains("[sound] Retro_RollDice (volume 0.50)", TakeSounds());
            Driver.RunSeconds(3f);

            OpenFromDrawer("SettingsButton");
            // At volume 0, adding a die still works, but no sound is logged at all.
            Slide(Settings + "VolumeSlider", 0f);
            Click(Settings + "UpButton");
            TakeSounds();
            AddDice("D20");
            Assert.Equal(2, Dice.Count);
            Assert.Equal("", TakeSounds());
        }

        [Fact]
        public void Job17_PreferencesAreUpgradedKeptAcrossRunsAndRecreatedWhenUnreadable()
        {
            // A format-1 file with Genesys chosen and only Boost and Ability active is loaded. It
            // is upgraded to the latest format and keeps those dice.
            File.WriteAllText(TestSetup.PreferencesFile, "<?xml version=\"1.0\"?><PreferenceData><FormatVersion>1</FormatVersion>"
                + "<HasChosenGame>true</HasChosenGame><CurrentGame>Genesys</CurrentGame><Games><Game Name=\"Genesys\">"
                + "<ActiveDice><DieType>Boost</DieType><DieType>Ability</DieType></ActiveDice></Game></Games></PreferenceData>");
            LoadMain();
            Assert.True(IsActive(MainScreen));
            Assert.Equal(new[] { "BoostButton", "AbilityButton" }, DiceBarButtons());
            Assert.Equal(PreferenceData.LatestFormatVersion, SavedPreferences().FormatVersion);

            Click("Canvas/Main/DiceBar/ChooseDiceButton");
            // The first toggle is Boost. Turning it off is saved on close and kept after the
            // restart.
            Click("Canvas/ChooseDice/Content/DieToggle(Clone)#1");
            Click("Canvas/ChooseDice/Scrim");
            Driver.Reset();
            LoadMain();
            Assert.Equal(new[] { "AbilityButton" }, DiceBarButtons());

            // An older file that never recorded the choice of a game: its presets show once, after the choice.
            File.WriteAllText(TestSetup.PreferencesFile, "<?xml version=\"1.0\"?><PreferenceData><FormatVersion>1</FormatVersion><Games>"
                + "<Game Name=\"ExampleDice\"><Presets><Preset><Name>OLD</Name><Dice><DieType>D6</DieType></Dice></Preset></Presets></Game></Games></PreferenceData>");
            Driver.Reset();
            LoadMain();
            // The first game button is ExampleDice. Its old preset appears once the game is
            // chosen.
            Click("Canvas/ChooseGame/Content/GameButton(Clone)#1");
            Assert.Equal(new[] { "OLD" }, Find("Canvas/Main/PresetsBar/Bar/Content").GetComponentsInChildren<Text>().Select(text => text.text));

            // A file that is not XML is replaced by defaults, so the app asks for a game again.
            File.WriteAllText(TestSetup.PreferencesFile, "unreadable");
            Driver.Reset();
            LoadMain();
            Assert.True(IsActive("Canvas/ChooseGame"));
            Assert.False(SavedPreferences().HasChosenGame);
        }
    }
}
