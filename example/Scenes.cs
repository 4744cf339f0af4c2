/*
 * Builds the Splash and Main scenes in code and registers each builder with Driver under its scene
 * name. BuildMain creates a MainSceneCompositionRootConfig and fills it in order: system
 * components, a camera, the table and dice objects, then every screen, dialog and prefab. All of
 * these are made through the small helpers at the end of the file. Buttons, toggles, sliders and
 * input fields get persistent listeners that name presenter methods as strings. Screens and
 * dialogs start inactive and are recorded in the config's mapping lists. Object names become the
 * Lookup paths that Commands uses, such as Canvas/Main/RollButton.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.DiceApp.Scripts.Composition;
using Assets.DiceApp.Scripts.Config;
using Assets.DiceApp.Scripts.Domain.DiceRoller;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.ChooseDiceDialog;
using Assets.DiceApp.Scripts.Presentation.ChooseGameScreen;
using Assets.DiceApp.Scripts.Presentation.ChooseSoundPackScreen;
using Assets.DiceApp.Scripts.Presentation.ChooseWallpaperScreen;
using Assets.DiceApp.Scripts.Presentation.CreatePresetDialog;
using Assets.DiceApp.Scripts.Presentation.CreditsScreen;
using Assets.DiceApp.Scripts.Presentation.DeletePresetDialog;
using Assets.DiceApp.Scripts.Presentation.DiceLimitDialog;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
using Assets.DiceApp.Scripts.Presentation.Die;
using Assets.DiceApp.Scripts.Presentation.FailedPresetDialog;
using Assets.DiceApp.Scripts.Presentation.Global;
using Assets.DiceApp.Scripts.Presentation.HelpScreen;
using Assets.DiceApp.Scripts.Presentation.MainScreen;
using Assets.DiceApp.Scripts.Presentation.ModifyResultDialog;
using Assets.DiceApp.Scripts.Presentation.NavigationDrawer;
using Assets.DiceApp.Scripts.Presentation.OverwritePresetDialog;
using Assets.DiceApp.Scripts.Presentation.RadialMenuDialog;
using Assets.DiceApp.Scripts.Presentation.SettingsScreen;
using Assets.DiceApp.Scripts.Presentation.ShakeSensor;
using Assets.DiceApp.Scripts.Presentation.SplashScreen;
using Assets.DiceApp.Scripts.Presentation.Table;
using Assets.DiceApp.Scripts.Presentation.ThemeScreen;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DiceApp.Example
{
    // The app's two scenes, built in code as Unity would load them from the scene files.
    public static class Scenes
    {
        /// <summary>
        /// Scene names used for registration, by Commands.Start, and as the splash presenter's
        /// MainSceneName.
        /// </summary>
        public const string Splash = "Splash";
        public const string Main = "Main";
        /// <summary>
        /// Transition time given to every Window that Window&lt;T&gt; builds.
        /// </summary>
        public const float WindowTransitionDuration = 0.2f;
        /// <summary>
        /// Layer shared by the die presenter prefab and the die prefab.
        /// </summary>
        public const int DiceLayer = 8;

        // Registers both scenes with the driver and sets the script execution order (the project's settings).
        public static void Register()
        {
            // Each scene is registered as a builder method paired with its name; Commands.Start
            // loads Splash through Driver by that name.
            Driver.RegisterScene(Splash, BuildSplash);
            Driver.RegisterScene(Main, BuildMain);
            // In Unity a lower execution order runs earlier, so the composition root runs before
            // scripts at the default order of 0.
            Driver.SetExecutionOrder(typeof(MainSceneCompositionRoot), -100);
        }

        private static void BuildSplash()
        {
            var canvas = Canvas();
            // Built active, unlike every Main-scene window, which starts inactive.
            var splash = Window<SplashScreenPresenter>(canvas, "Splash", true);
            splash.SplashScreenDuration = 1f;
            // The splash presenter is given Main's name, and Commands.Start then waits for that
            // scene's composition root to appear.
            splash.MainSceneName = Main;
            Image(splash.transform, "Logo", "Sprites/Splash/Logo");
            Text(splash.transform, "Title", "Dice App");
        }

        private static void BuildMain()
        {
            var config = new MainSceneCompositionRootConfig();
            var root = new GameObject("CompositionRoot").AddComponent<MainSceneCompositionRoot>();
            // The config is attached first and then filled in place by the rest of this method and
            // its helpers.
            root.Config = config;
            config.GlobalConfig = Resources.Load<GlobalConfig>("Config/GlobalConfig");

            // Systems
            var systems = new GameObject("Systems").transform;
            // Each system is a child of one Systems object and is also stored on the config.
            config.ScreenManager = Child(systems, "ScreenManager").AddComponent<ScreenManager>();
            config.DialogManager = Child(systems, "DialogManager").AddComponent<DialogManager>();
            config.ShakeSensor = Child(systems, "ShakeSensor").AddComponent<ShakeSensor>();
            config.GlobalEventHandler = Child(systems, "GlobalEventHandler").AddComponent<GlobalEventHandler>();
            config.AudioPlayer = Child(systems, "AudioPlayer").AddComponent<AudioPlayer>();

            // World: a top-down camera over the table and the dice roller at the origin.
            var cameraObject = new GameObject("MainCamera");
            // Placed 20 units above the origin and pitched 90° about x, so it looks straight down
            // at the table and the dice roller.
            cameraObject.transform.position = new Vector3(0f, 20f, 0f);
            cameraObject.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            var camera = cameraObject.AddComponent<Camera>();
            // orthographicSize is half the view's height in world units: 15 units over the
            // canvas's 1920 pixels gives the 128 px per unit that Commands.DieTouchRadius assumes.
            camera.orthographicSize = 7.5f;

            // The table gets a renderer with a named material and a BoxCollider; Commands aims
            // every table gesture at this object.
            config.TablePresenter = new GameObject("Table").AddComponent<TablePresenter>();
            config.TablePresenter.MeshRenderer = config.TablePresenter.gameObject.AddComponent<MeshRenderer>();
            config.TablePresenter.MeshRenderer.material = new Material { name = "Table" };
            config.TablePresenter.gameObject.AddComponent<BoxCollider>();

            config.DiceRollerPosition = Vector3.zero;
            // Also the parent under which Lookup.Dice searches for die presenters.
            config.DiceRollerPresenter = Sounds(new GameObject("Dice").AddComponent<DiceRollerPresenter>());
            var diceSpace = config.DiceRollerPresenter.transform;

            // TraceSelect and DieDrag share this camera and both use the dice roller's transform
            // as their root. Lookup.ScreenPositionOf projects dice through TraceSelect's camera.
            config.TraceSelectPresenter = new GameObject("TraceSelect").AddComponent<TraceSelectPresenter>();
            config.TraceSelectPresenter.TrailTransform = Child(config.TraceSelectPresenter.transform, "Trail").transform;
            config.TraceSelectPresenter.ProjectionCamera = camera;
            config.TraceSelectPresenter.RootTransform = diceSpace;

            config.DieDragPresenter = new GameObject("DieDrag").AddComponent<DieDragPresenter>();
            config.DieDragPresenter.ProjectionCamera = camera;
            config.DieDragPresenter.RootTransform = diceSpace;
            config.DieDragPresenter.LiftHeight = 2f;

            // UI: screens and dialogs (inactive: ScreenManager, DialogManager and Startup open them)
            var canvas = Canvas();
            var screens = new List<ScreenMapping>();
            var dialogs = new List<DialogMapping>();
            // The lists go on the config before they are filled, so every mapping that Screen<T>
            // and Dialog<T> add below ends up in the config.
            config.ScreenMappings = screens;
            config.DialogMappings = dialogs;

            // Main is its own parent screen; the other screens name Main as parent, except the two
            // choosers, which name Theme.
            var main = Screen<MainScreenPresenter>(canvas, screens, ScreenCode.Main, ScreenCode.Main);
            config.MainScreenPresenter = main;
            BuildMainScreen(config, main);

            var chooseGame = Screen<ChooseGameScreenPresenter>(canvas, screens, ScreenCode.ChooseGame, ScreenCode.Main);
            config.ChooseGameScreenPresenter = chooseGame;
            chooseGame.UpButton = Button(chooseGame.transform, "UpButton", chooseGame, "OnClickUpButton");
            Text(chooseGame.transform, "Title", "Choose a game");
            chooseGame.ContentTransform = Ui(chooseGame.transform, "Content").transform;

            var settings = Screen<SettingsScreenPresenter>(canvas, screens, ScreenCode.Settings, ScreenCode.Main);
            config.SettingsScreenPresenter = settings;
            BuildSettingsScreen(settings);

            var theme = Screen<ThemeScreenPresenter>(canvas, screens, ScreenCode.Theme, ScreenCode.Main);
            config.ThemeScreenPresenter = theme;
            Button(theme.transform, "UpButton", theme, "OnClickUpButton");
            theme.CurrentGameText = Text(theme.transform, "CurrentGameText", "");
            // The wallpaper and sound pack images are the Image components that Button adds to
            // those two buttons.
            theme.WallpaperGraphicImage = Button(theme.transform, "ChooseWallpaperButton", theme, "OnClickChooseWallpaperButton").GetComponent<Image>();
            theme.WallpaperNameText = Text(theme.transform, "WallpaperNameText", "");
            theme.SoundPackGraphicImage = Button(theme.transform, "ChooseSoundPackButton", theme, "OnClickChooseSoundPackButton").GetComponent<Image>();
            theme.SoundPackNameText = Text(theme.transform, "SoundPackNameText", "");

            var chooseWallpaper = Screen<ChooseWallpaperScreenPresenter>(canvas, screens, ScreenCode.ChooseWallpaper, ScreenCode.Theme);
            config.ChooseWallpaperScreenPresenter = chooseWallpaper;
            Button(chooseWallpaper.transform, "UpButton", chooseWallpaper, "OnClickUpButton");
            Text(chooseWallpaper.transform, "Title", "Wallpapers");
            chooseWallpaper.ContentTransform = Ui(chooseWallpaper.transform, "Content").transform;
            chooseWallpaper.ToggleGroup = chooseWallpaper.ContentTransform.gameObject.AddComponent<ToggleGroup>();
            // Wired to the theme presenter's handler, not to the wallpaper screen's own presenter.
            Button(chooseWallpaper.transform, "SoundPacksButton", theme, "OnClickChooseSoundPackButton");

            var chooseSoundPack = Screen<ChooseSoundPackScreenPresenter>(canvas, screens, ScreenCode.ChooseSoundPack, ScreenCode.Theme);
            config.ChooseSoundPackScreenPresenter = chooseSoundPack;
            Button(chooseSoundPack.transform, "UpButton", chooseSoundPack, "OnClickUpButton");
            Text(chooseSoundPack.transform, "Title", "Sound packs");
            chooseSoundPack.ContentTransform = Ui(chooseSoundPack.transform, "Content").transform;
            chooseSoundPack.ToggleGroup = chooseSoundPack.ContentTransform.gameObject.AddComponent<ToggleGroup>();

            var shop = Screen<ShopScreenPresenter>(canvas, screens, ScreenCode.Shop, ScreenCode.Main);
            config.ShopScreenPresenter = shop;
            Button(shop.transform, "UpButton", shop, "OnClickUpButton");
            Text(shop.transform, "Message", "The shop is coming soon.");

            var help = Screen<HelpScreenPresenter>(canvas, screens, ScreenCode.Help, ScreenCode.Main);
            config.HelpScreenPresenter = help;
            Button(help.transform, "UpButton", help, "OnClickUpButton");
            Text(help.transform, "Message", "Tap a die button to add a die, then roll. Tap dice to select them.");

            var credits = Screen<CreditsScreenPresenter>(canvas, screens, ScreenCode.Credits, ScreenCode.Main);
            config.CreditsScreenPresenter = credits;
            Button(credits.transform, "UpButton", credits, "OnClickUpButton");
            Text(credits.transform, "Message", "Dice App");

            // Dialogs are built on the same canvas as the screens, after all of them.
            BuildDialogs(config, canvas, dialogs);
            // Prefabs are built last and are not placed under the canvas.
            BuildPrefabs(config);
        }

        private static void BuildMainScreen(MainSceneCompositionRootConfig config, MainScreenPresenter main)
        {
            // The main screen's controls are all named so that paths under Canvas/Main reach them.
            var m = main.transform;
            Button(m, "NavigationButton", main, "OnClickNavigationButton");

            // Chained assignment stores the presenter on the config and keeps it in a local for
            // the wiring below.
            var diceBar = config.DiceBarPresenter = Ui(m, "DiceBar").AddComponent<DiceBarPresenter>();
            diceBar.ContentTransform = Ui(diceBar.transform, "Content").transform;
            Button(diceBar.transform, "ChooseDiceButton", main, "OnClickChooseDiceButton");

            var presets = config.PresetsBarPresenter = Ui(m, "PresetsBar").AddComponent<PresetsBarPresenter>();
            presets.PresetsBarObject = Ui(presets.transform, "Bar");
            // Content sits inside Bar, so its path is Canvas/Main/PresetsBar/Bar/Content.
            presets.ContentTransform = Ui(presets.PresetsBarObject.transform, "Content").transform;
            presets.CreatePresetButton = Button(presets.PresetsBarObject.transform, "CreatePresetButton", presets, "OnClickCreatePresetButton");

            var results = config.ResultsBarPresenter = Ui(m, "ResultsBar").AddComponent<ResultsBarPresenter>();
            results.ResultsBarObject = Ui(results.transform, "Bar");
            results.DisplayObject = Ui(results.ResultsBarObject.transform, "Display");
            results.ContentTransform = Ui(results.DisplayObject.transform, "Content").transform;
            // NoResults is a sibling of Content inside Display.
            results.NoResultsObject = Text(results.DisplayObject.transform, "NoResults", "No results").gameObject;

            main.ActionBarObject = Ui(m, "ActionBar");
            var actions = main.ActionBarObject.transform;
            // Remove, Modify and Explode are stored as objects on the main presenter, while the
            // deselect button is not stored at all.
            main.RemoveButtonObject = Button(actions, "RemoveButton", main, "OnClickRemoveButton").gameObject;
            main.ModifyDiceButton = Button(actions, "ModifyButton", main, "OnClickModifyResultsButton").gameObject;
            main.ExplodeDiceButton = Button(actions, "ExplodeButton", main, "OnClickExplodeButton").gameObject;
            Button(actions, "DeselectButton", main, "OnClickDeselectButton");
            main.RollButton = Button(m, "RollButton", main, "OnClickRollButton");
        }

        private static void BuildSettingsScreen(SettingsScreenPresenter settings)
        {
            var s = settings.transform;
            Button(s, "UpButton", settings, "OnClickUpButton");
            // All the toggles on this screen share one handler, OnToggleValueChanged.
            settings.ShowPresetsToggle = Toggle(s, "ShowPresetsToggle", settings, "OnToggleValueChanged");
            settings.ShowResultsToggle = Toggle(s, "ShowResultsToggle", settings, "OnToggleValueChanged");
            settings.UseRadialMenuToggle = Toggle(s, "UseRadialMenuToggle", settings, "OnToggleValueChanged");
            settings.AutoHideRadialMenuToggle = Toggle(s, "AutoHideRadialMenuToggle", settings, "OnToggleValueChanged");
            settings.ShakeSensitivityEnabledImage = Image(s, "ShakeOnIcon", "Sprites/Icons/ShakeOn");
            settings.ShakeSensitivityDisabledImage = Image(s, "ShakeOffIcon", "Sprites/Icons/ShakeOff");
            // Sliders report only through their DragEventTrigger's EndDrag, which Commands.Slide
            // raises after setting the value.
            settings.ShakeSensativitySlider = Slider(s, "ShakeSensitivitySlider", settings, "OnSliderEndDrag");
            settings.VolumeEnabledImage = Image(s, "VolumeOnIcon", "Sprites/Icons/VolumeOn");
            settings.VolumeDisabledImage = Image(s, "VolumeOffIcon", "Sprites/Icons/VolumeOff");
            settings.VolumeSlider = Slider(s, "VolumeSlider", settings, "OnSliderEndDrag");
            settings.GenesysAddSuccessForTriumphToggle = Toggle(s, "GenesysAddSuccessForTriumphToggle", settings, "OnToggleValueChanged");
            settings.GenesysAddFailureForDespairToggle = Toggle(s, "GenesysAddFailureForDespairToggle", settings, "OnToggleValueChanged");
            settings.GenesysSubtractFailuresToggle = Toggle(s, "GenesysSubtractFailuresToggle", settings, "OnToggleValueChanged");
            settings.GenesysSubtractThreatsToggle = Toggle(s, "GenesysSubtractThreatsToggle", settings, "OnToggleValueChanged");
        }

        private static void BuildDialogs(MainSceneCompositionRootConfig config, Transform canvas, List<DialogMapping> dialogs)
        {
            var drawer = config.NavigationDrawerPresenter = Dialog<NavigationDrawerPresenter>(canvas, dialogs, DialogCode.NavigationDrawer);
            var d = drawer.transform;
            // Each dialog's Scrim is a child of its window, so Commands.CheckNotCovered lets it be
            // clicked while that dialog is on top.
            Button(d, "Scrim", drawer, "OnClickScrim");
            // A null sprite path leaves the image without a sprite.
            drawer.GameImage = Image(d, "GameImage", null);
            Button(d, "ChangeGameButton", drawer, "OnClickChangeGame");
            Button(d, "ThemeButton", drawer, "OnClickTheme");
            Button(d, "ShopButton", drawer, "OnClickShop");
            Button(d, "SettingsButton", drawer, "OnClickSettings");
            Button(d, "HelpButton", drawer, "OnClickHelp");
            Button(d, "CreditsButton", drawer, "OnClickCredits");

            var chooseDice = config.ChooseDiceDialogPresenter = Dialog<ChooseDiceDialogPresenter>(canvas, dialogs, DialogCode.ChooseDice);
            Button(chooseDice.transform, "Scrim", chooseDice, "OnClickScrim");
            Text(chooseDice.transform, "Title", "Choose dice");
            chooseDice.ContentTransform = Ui(chooseDice.transform, "Content").transform;

            var create = config.CreatePresetDialogPresenter = Dialog<CreatePresetDialogPresenter>(canvas, dialogs, DialogCode.CreatePreset);
            var c = create.transform;
            Button(c, "Scrim", create, "OnClickScrim");
            Text(c, "Title", "Create preset");
            create.NameImage = Image(c, "NameImage", null);
            create.NameInputField = InputField(c, "NameInputField", create, "OnNameInputValueChanged");
            create.ColorContentTransform = Ui(c, "Colors").transform;
            // The colour ToggleGroup sits on the Colors object itself.
            create.ColorToggleGroup = create.ColorContentTransform.gameObject.AddComponent<ToggleGroup>();
            Button(c, "CancelButton", create, "OnClickCancelButton");
            Button(c, "CreateButton", create, "OnClickCreateButton");

            var delete = config.DeletePresetDialogPresenter = Dialog<DeletePresetDialogPresenter>(canvas, dialogs, DialogCode.DeletePreset);
            Button(delete.transform, "Scrim", delete, "OnClickScrim");
            delete.MessageText = Text(delete.transform, "MessageText", "");
            Button(delete.transform, "CancelButton", delete, "OnClickCancelButton");
            Button(delete.transform, "DeleteButton", delete, "OnClickDeleteButton");

            var overwrite = config.OverwritePresetDialogPresenter = Dialog<OverwritePresetDialogPresenter>(canvas, dialogs, DialogCode.OverwritePreset);
            Button(overwrite.transform, "Scrim", overwrite, "OnClickScrim");
            overwrite.MessageText = Text(overwrite.transform, "MessageText", "");
            Button(overwrite.transform, "CancelButton", overwrite, "OnClickCancelButton");
            Button(overwrite.transform, "ConfirmButton", overwrite, "OnClickConfirmButton");

            var failed = config.FailedPresetDialogPresenter = Dialog<FailedPresetDialogPresenter>(canvas, dialogs, DialogCode.FailedPreset);
            // The failed-preset and dice-limit dialogs have no buttons of their own; their Scrim
            // calls OnClickAnywhere.
            Button(failed.transform, "Scrim", failed, "OnClickAnywhere");
            failed.MessageText = Text(failed.transform, "MessageText", "");

            var limit = config.DiceLimitDialogPresenter = Dialog<DiceLimitDialogPresenter>(canvas, dialogs, DialogCode.DiceLimit);
            Button(limit.transform, "Scrim", limit, "OnClickAnywhere");
            Text(limit.transform, "MessageText", "The table is full: remove some dice first.");

            var modify = config.ModifyResultDialogPresenter = Dialog<ModifyResultDialogPresenter>(canvas, dialogs, DialogCode.ModifyResultsDialog);
            Button(modify.transform, "Scrim", modify, "OnClickScrim");
            Text(modify.transform, "Title", "Choose a face");
            modify.ContentTransform = Ui(modify.transform, "Content").transform;
            modify.GridLayoutGroup = modify.ContentTransform.gameObject.AddComponent<GridLayoutGroup>();

            var radial = config.RadialMenuDialogPresenter = Dialog<RadialMenuDialogPresenter>(canvas, dialogs, DialogCode.RadialMenu);
            // The dialog's own RectTransform; the cast holds because Window<T> builds the object
            // through Ui, which adds a RectTransform.
            radial.RootTransform = (RectTransform)radial.transform;
            radial.DeadZoneRadius = 60f;
            radial.PanelRadius = 240f;
            Button(radial.transform, "Scrim", radial, "OnClickScrim");
            radial.PanelTransform = (RectTransform)Ui(radial.transform, "Panel").transform;
            var p = radial.PanelTransform;
            // The four action buttons sit 160 px from the panel's centre (up, left, down and
            // right), and CenterButton sits at the centre.
            radial.RollButton = Button(p, "RollButton", radial, "OnClickRollButton", 0f, 160f);
            radial.ModifyResultsButton = Button(p, "ModifyResultsButton", radial, "OnClickModifyResultsButton", -160f, 0f);
            radial.RemoveDiceButton = Button(p, "RemoveDiceButton", radial, "OnClickRemoveDiceButton", 0f, -160f);
            radial.DeselectButton = Button(p, "DeselectButton", radial, "OnClickDeselectButton", 160f, 0f);
            radial.CenterButton = Button(p, "CenterButton", radial, "OnClickCenterButton");
            radial.ActionText = Text(p, "ActionText", "");
        }

        private static void BuildPrefabs(MainSceneCompositionRootConfig config)
        {
            var dieButton = UiPrefab("DieButton");
            dieButton.AddComponent<Image>();
            // The die button prefab gets an Image and a Button but no listener here.
            config.DieButtonPrefab = dieButton.AddComponent<Button>();

            var presetButton = UiPrefab("PresetButton").AddComponent<PresetButtonPresenter>();
            presetButton.PanelImage = presetButton.gameObject.AddComponent<Image>();
            presetButton.Button = presetButton.gameObject.AddComponent<Button>();
            // Preset buttons answer both a click and a long press; Commands.Hold waits out that
            // trigger's Duration before releasing.
            presetButton.Button.onClick.AddPersistentListener(presetButton, "OnClick");
            presetButton.gameObject.AddComponent<LongPressTrigger>().LongPress.AddPersistentListener(presetButton, "OnLongPress");
            presetButton.Text = Text(presetButton.transform, "Text", "");
            config.PresetButtonPrefab = presetButton;

            var result = UiPrefab("Result").AddComponent<ResultPresenter>();
            result.gameObject.AddComponent<Image>();
            // The Result's Button is wired but not stored; only the presenter goes on the config.
            result.gameObject.AddComponent<Button>().onClick.AddPersistentListener(result, "OnClick");
            result.NumericContentObject = Ui(result.transform, "NumericContent");
            result.LargeValueText = Text(result.NumericContentObject.transform, "LargeValueText", "");
            result.SymbolicContentObject = Ui(result.transform, "SymbolicContent");
            result.SymbolImage = Image(result.SymbolicContentObject.transform, "SymbolImage", null);
            result.SmallValueText = Text(result.SymbolicContentObject.transform, "SmallValueText", "");
            config.ResultPresenterPrefab = result;

            // The die toggle's presenter adds its own listener in Construct: no persistent one.
            var dieToggle = UiPrefab("DieToggle").AddComponent<DieTogglePresenter>();
            dieToggle.Toggle = dieToggle.gameObject.AddComponent<Toggle>();
            dieToggle.DieImage = Image(dieToggle.transform, "DieImage", null);
            config.DieTogglePrefab = dieToggle;

            var colorToggle = UiPrefab("ColorToggle").AddComponent<PresetColorTogglePresenter>();
            colorToggle.ColorImage = colorToggle.gameObject.AddComponent<Image>();
            colorToggle.Toggle = colorToggle.gameObject.AddComponent<Toggle>();
            // The colour, wallpaper and sound pack toggles each carry a persistent OnValueChanged
            // listener, unlike the die toggle above.
            colorToggle.Toggle.onValueChanged.AddPersistentListener(colorToggle, "OnValueChanged");
            config.PresetColorTogglePrefab = colorToggle;

            var wallpaperToggle = UiPrefab("WallpaperToggle").AddComponent<WallpaperTogglePresenter>();
            wallpaperToggle.GraphicImage = wallpaperToggle.gameObject.AddComponent<Image>();
            wallpaperToggle.Toggle = wallpaperToggle.gameObject.AddComponent<Toggle>();
            wallpaperToggle.Toggle.onValueChanged.AddPersistentListener(wallpaperToggle, "OnValueChanged");
            wallpaperToggle.NameText = Text(wallpaperToggle.transform, "NameText", "");
            config.WallpaperTogglePrefab = wallpaperToggle;

            var soundPackToggle = UiPrefab("SoundPackToggle").AddComponent<SoundPackTogglePresenter>();
            soundPackToggle.GraphicImage = soundPackToggle.gameObject.AddComponent<Image>();
            soundPackToggle.Toggle = soundPackToggle.gameObject.AddComponent<Toggle>();
            soundPackToggle.Toggle.onValueChanged.AddPersistentListener(soundPackToggle, "OnValueChanged");
            soundPackToggle.NameText = Text(soundPackToggle.transform, "NameText", "");
            config.SoundPackTogglePrefab = soundPackToggle;

            var gameButton = UiPrefab("GameButton").AddComponent<GameButtonPresenter>();
            gameButton.Image = gameButton.gameObject.AddComponent<Image>();
            gameButton.gameObject.AddComponent<Button>().onClick.AddPersistentListener(gameButton, "OnClick");
            config.GameButtonPrefab = gameButton;

            // The face factory gets the Button and adds its listener.
            var faceButton = UiPrefab("FaceButton").AddComponent<FacePresenter>();
            faceButton.BackgroundImage = faceButton.gameObject.AddComponent<Image>();
            faceButton.gameObject.AddComponent<Button>();
            faceButton.ContentRectTransform = (RectTransform)Ui(faceButton.transform, "Content").transform;
            config.FaceButtonPrefab = faceButton;

            var diePresenter = Driver.CreatePrefab("DiePresenter").AddComponent<DiePresenter>();
            // Die presenters and dice share DiceLayer.
            diePresenter.gameObject.layer = DiceLayer;
            // The SphereCollider becomes the TapCollider, which Commands taps at the die's
            // projected screen position.
            diePresenter.TapCollider = diePresenter.gameObject.AddComponent<SphereCollider>();
            diePresenter.SelectionRing = Child(diePresenter.transform, "SelectionRing");
            diePresenter.SelectionRing.AddComponent<SpriteRenderer>();
            // The selection ring starts hidden.
            diePresenter.SelectionRing.SetActive(false);
            // While a presenter is disappearing, Lookup.Dice leaves it out.
            diePresenter.DisappearingDuration = 0.3f;
            // Sounds fills the presenter's sound fields before the presenter is stored.
            config.DiePresenterPrefab = Sounds(diePresenter);

            var die = Driver.CreatePrefab("Die");
            die.layer = DiceLayer;
            // The physical die: a Rigidbody and a BoxCollider, with DieFacade as the component the
            // config holds.
            die.AddComponent<Rigidbody>();
            die.AddComponent<BoxCollider>();
            config.DiePrefab = die.AddComponent<DieFacade>();

            config.DiceRollerPrefab = Driver.CreatePrefab("DiceRoller").AddComponent<DiceRollerFacade>();
        }

        // Building blocks ////////////////////////////////////////////////

        private static Transform Canvas()
        {
            var canvas = new GameObject("Canvas").AddComponent<RectTransform>();
            // A 1080 × 1920 canvas whose anchoredPosition is its own centre, (540, 960), the point
            // TapTable aims nearest to.
            canvas.sizeDelta = new Vector2(1080f, 1920f);
            canvas.anchoredPosition = new Vector2(540f, 960f); // UI positions are screen pixels
            return canvas;
        }

        private static GameObject Child(Transform parent, string name)
        {
            var gameObject = new GameObject(name);
            // With worldPositionStays false, the child keeps its local position, rotation and
            // scale rather than being adjusted to hold its world pose.
            gameObject.transform.SetParent(parent, false);
            return gameObject;
        }

        private static GameObject Ui(Transform parent, string name, float x = 0f, float y = 0f)
        {
            var rectTransform = Child(parent, name).AddComponent<RectTransform>();
            // Places the new UI object at (x, y) by anchored position; all callers except the
            // radial buttons leave it at zero.
            rectTransform.anchoredPosition = new Vector2(x, y);
            return rectTransform.gameObject;
        }

        private static GameObject UiPrefab(string name)
        {
            var prefab = Driver.CreatePrefab(name);
            // Like Ui, but created as a prefab with no parent.
            prefab.AddComponent<RectTransform>();
            return prefab;
        }

        private static T Window<T>(Transform parent, string name, bool active) where T : Component
        {
            var gameObject = Ui(parent, name);
            ((RectTransform)gameObject.transform).sizeDelta = new Vector2(1080f, 1920f);
            // Deactivated before the presenter is added; by Unity's rules, Awake on a component
            // added to an inactive object waits until the object is activated.
            gameObject.SetActive(active);
            var presenter = gameObject.AddComponent<T>();
            // The presenter type must bring a Window with it when added, because the Window is
            // read back here without a null check.
            gameObject.GetComponent<Window>().TransitionDuration = WindowTransitionDuration;
            // Sound fields are filled on the presenter, not on the Window.
            return Sounds(presenter);
        }

        private static T Screen<T>(Transform canvas, List<ScreenMapping> screens, ScreenCode code, ScreenCode parent) where T : Component
        {
            // The window is named after its code, so ScreenCode.Main gives the path Canvas/Main.
            var presenter = Window<T>(canvas, code.ToString(), false);
            screens.Add(new ScreenMapping { ScreenCode = code, Window = presenter.GetComponent<Window>(), ParentScreenCode = parent });
            return presenter;
        }

        private static T Dialog<T>(Transform canvas, List<DialogMapping> dialogs, DialogCode code) where T : Component
        {
            var presenter = Window<T>(canvas, code.ToString(), false);
            // Dialog mappings carry a code and a window but, unlike screen mappings, no parent.
            dialogs.Add(new DialogMapping { DialogCode = code, Window = presenter.GetComponent<Window>() });
            return presenter;
        }

        private static Button Button(Transform parent, string name, Object target, string method, float x = 0f, float y = 0f)
        {
            var gameObject = Ui(parent, name, x, y);
            gameObject.AddComponent<Image>();
            var button = gameObject.AddComponent<Button>();
            // The listener names the target's method as a string.
            button.onClick.AddPersistentListener(target, method);
            return button;
        }

        private static Toggle Toggle(Transform parent, string name, Object target, string method)
        {
            var gameObject = Ui(parent, name);
            gameObject.AddComponent<Image>();
            var toggle = gameObject.AddComponent<Toggle>();
            toggle.onValueChanged.AddPersistentListener(target, method);
            return toggle;
        }

        private static Slider Slider(Transform parent, string name, Object target, string endDragMethod)
        {
            var gameObject = Ui(parent, name);
            var slider = gameObject.AddComponent<Slider>();
            // The slider's own value events get no listener; only the end of a drag reaches the
            // target.
            gameObject.AddComponent<DragEventTrigger>().EndDrag.AddPersistentListener(target, endDragMethod);
            return slider;
        }

        private static InputField InputField(Transform parent, string name, Object target, string method)
        {
            var gameObject = Ui(parent, name);
            gameObject.AddComponent<Image>();
            var inputField = gameObject.AddComponent<InputField>();
            // The listener is on value changes, not on the end of editing.
            inputField.onValueChanged.AddPersistentListener(target, method);
            return inputField;
        }

        private static Text Text(Transform parent, string name, string text)
        {
            var label = Ui(parent, name).AddComponent<Text>();
            label.text = text;
            return label;
        }

        private static Image Image(Transform parent, string name, string spritePath)
        {
            var image = Ui(parent, name).AddComponent<Image>();
            // A non-null path loads the sprite from Resources; null leaves the sprite unset.
            image.sprite = spritePath != null ? Resources.Load<Sprite>(spritePath) : null;
            return image;
        }

        // Each "<Code>Sound" field plays the SoundCode of that name (ShowSound = Show, ButtonSound = Button, ...).
        private static T Sounds<T>(T component) where T : Component
        {
            // Only public instance fields are scanned; properties and non-public fields are left
            // alone.
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(SoundCode) && field.Name.EndsWith("Sound", StringComparison.Ordinal))
                {
                    // Substring drops the five letters of "Sound", and the rest must name a
                    // SoundCode member, or Enum.Parse throws and the scene build stops there.
                    field.SetValue(component, Enum.Parse(typeof(SoundCode), field.Name.Substring(0, field.Name.Length - 5)));
                }
            }
            // Returns the same component, so calls can wrap a creation expression.
            return component;
        }
    }
}
