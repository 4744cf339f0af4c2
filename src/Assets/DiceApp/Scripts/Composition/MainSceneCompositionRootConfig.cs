/*
 * Holds everything the composition root takes from the inspector: scene systems, presenters, UI
 * and world prefabs, screen and dialog mappings, the dice roller position and the global settings.
 * Odin FoldoutGroup attributes sort the fields into foldout sections named by the constants below,
 * and GlobalConfig is edited inline. ComposeObjects reads these fields and passes them to
 * factories and Construct calls.
 */
using Assets.DiceApp.Scripts.Config;
using Assets.DiceApp.Scripts.Domain.DiceRoller;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Presentation.Audio;
using Assets.DiceApp.Scripts.Presentation.ChooseDiceDialog;
using Assets.DiceApp.Scripts.Presentation.ChooseGameScreen;
using Assets.DiceApp.Scripts.Presentation.ChooseSoundPackScreen;
using Assets.DiceApp.Scripts.Presentation.ChooseWallpaperScreen;
using Assets.DiceApp.Scripts.Presentation.CreatePresetDialog;
using Assets.DiceApp.Scripts.Presentation.CreditsScreen;
using Assets.DiceApp.Scripts.Presentation.DeletePresetDialog;
using Assets.DiceApp.Scripts.Presentation.Die;
using Assets.DiceApp.Scripts.Presentation.DiceLimitDialog;
using Assets.DiceApp.Scripts.Presentation.DiceRoller;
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
using Assets.DiceApp.Scripts.Presentation.Table;
using Assets.DiceApp.Scripts.Presentation.ThemeScreen;
using Assets.DiceApp.Scripts.Presentation.Windowing;

using Sirenix.OdinInspector;

using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.DiceApp.Scripts.Composition
{
    [Serializable]
    public class MainSceneCompositionRootConfig
    {
        /// <summary>
        /// The titles are shared constants so that every field meant for one foldout names exactly
        /// the same group; the true argument opens that group by default.
        /// </summary>
        private const string UiSystemsTitle = "UI Systems";

        private const string UiPresentersTitle = "UI Presenters";

        private const string UiPrefabsTitle = "UI Prefabs";

        private const string WorldPrefabsTitle = "World Prefabs";

        private const string ScreensAndDialogsTitle = "Screens and Dialogs";

        // UI Systems ///////////////////////////////////////////

        [FoldoutGroup(UiSystemsTitle, true)]
        public ScreenManager ScreenManager;

        /// <summary>
        /// Receives each DialogMappings entry and is driven by the navigation service.
        /// </summary>
        [FoldoutGroup(UiSystemsTitle, true)]
        public DialogManager DialogManager;

        /// <summary>
        /// Constructed with GlobalConfig shake settings, the jerk sensor, the device-shook signal
        /// and preferences.
        /// </summary>
        [FoldoutGroup(UiSystemsTitle, true)]
        public ShakeSensor ShakeSensor;

        /// <summary>
        /// Receives the navigation service and is called when the device is shaken.
        /// </summary>
        [FoldoutGroup(UiSystemsTitle, true)]
        public GlobalEventHandler GlobalEventHandler;

        /// <summary>
        /// Handed to presenters in their Construct calls, and notified of settings, game and
        /// sound-pack changes.
        /// </summary>
        [FoldoutGroup(UiSystemsTitle, true)]
        public AudioPlayer AudioPlayer;

        // UI Presenters ////////////////////////////////////////

        [FoldoutGroup(UiPresentersTitle, true)]
        public MainScreenPresenter MainScreenPresenter;

        /// <summary>
        /// Listens for game changes and changes to the active dice.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public DiceBarPresenter DiceBarPresenter;

        /// <summary>
        /// Listens for settings, game and preset-list changes.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public PresetsBarPresenter PresetsBarPresenter;

        /// <summary>
        /// Receives the loaded result rule processor and listens for settings changes.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public ResultsBarPresenter ResultsBarPresenter;

        [FoldoutGroup(UiPresentersTitle, true)]
        public SettingsScreenPresenter SettingsScreenPresenter;

        /// <summary>
        /// Refreshed on game changes and on wallpaper or sound-pack changes.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public ThemeScreenPresenter ThemeScreenPresenter;

        [FoldoutGroup(UiPresentersTitle, true)]
        public ChooseWallpaperScreenPresenter ChooseWallpaperScreenPresenter;

        [FoldoutGroup(UiPresentersTitle, true)]
        public ChooseSoundPackScreenPresenter ChooseSoundPackScreenPresenter;

        /// <summary>
        /// The only holder of the game-changed signal, and called once the startup sequence signals
        /// it is done.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public ChooseGameScreenPresenter ChooseGameScreenPresenter;

        [FoldoutGroup(UiPresentersTitle, true)]
        public ShopScreenPresenter ShopScreenPresenter;

        [FoldoutGroup(UiPresentersTitle, true)]
        public HelpScreenPresenter HelpScreenPresenter;

        [FoldoutGroup(UiPresentersTitle, true)]
        public CreditsScreenPresenter CreditsScreenPresenter;

        [FoldoutGroup(UiPresentersTitle, true)]
        public ModifyResultDialogPresenter ModifyResultDialogPresenter;

        [FoldoutGroup(UiPresentersTitle, true)]
        public ChooseDiceDialogPresenter ChooseDiceDialogPresenter;

        /// <summary>
        /// Holds the preset-activated, preset-created and validation-failure signals, and hears
        /// overwrite confirmations.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public CreatePresetDialogPresenter CreatePresetDialogPresenter;

        [FoldoutGroup(UiPresentersTitle, true)]
        public DeletePresetDialogPresenter DeletePresetDialogPresenter;

        /// <summary>
        /// Listens for preset activation and holds the overwrite-confirmed signal.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public OverwritePresetDialogPresenter OverwritePresetDialogPresenter;

        [FoldoutGroup(UiPresentersTitle, true)]
        public DiceLimitDialogPresenter DiceLimitDialogPresenter;

        /// <summary>
        /// Notified when preset validation fails.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public FailedPresetDialogPresenter FailedPresetDialogPresenter;

        /// <summary>
        /// Receives MainScreenPresenter and is also passed into it.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public RadialMenuDialogPresenter RadialMenuDialogPresenter;

        [FoldoutGroup(UiPresentersTitle, true)]
        public NavigationDrawerPresenter NavigationDrawerPresenter;

        /// <summary>
        /// Not constructed by the composition root; it is only passed to MainScreenPresenter.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public TraceSelectPresenter TraceSelectPresenter;

        /// <summary>
        /// Passed to MainScreenPresenter before its own Construct call with the dice roller
        /// presenter.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public DieDragPresenter DieDragPresenter;

        // UI Prefabs //////////////////////////////////////////

        [FoldoutGroup(UiPrefabsTitle, true)]
        public Button DieButtonPrefab;

        /// <summary>
        /// Each prefab in this group goes to its matching factory in ComposeObjects.
        /// </summary>
        [FoldoutGroup(UiPrefabsTitle, true)]
        public PresetButtonPresenter PresetButtonPrefab;

        [FoldoutGroup(UiPrefabsTitle, true)]
        public ResultPresenter ResultPresenterPrefab;

        [FoldoutGroup(UiPrefabsTitle, true)]
        public DieTogglePresenter DieTogglePrefab;

        [FoldoutGroup(UiPrefabsTitle, true)]
        public PresetColorTogglePresenter PresetColorTogglePrefab;

        [FoldoutGroup(UiPrefabsTitle, true)]
        public WallpaperTogglePresenter WallpaperTogglePrefab;

        [FoldoutGroup(UiPrefabsTitle, true)]
        public SoundPackTogglePresenter SoundPackTogglePrefab;

        [FoldoutGroup(UiPrefabsTitle, true)]
        public GameButtonPresenter GameButtonPrefab;

        /// <summary>
        /// Goes to FacePresenterFactory, whose output the modify-result dialog uses.
        /// </summary>
        [FoldoutGroup(UiPrefabsTitle, true)]
        public FacePresenter FaceButtonPrefab;

        // Screens and Dialogs /////////////////////////////////

        [FoldoutGroup(ScreensAndDialogsTitle, true)]
        public List<ScreenMapping> ScreenMappings;

        /// <summary>
        /// Each entry is registered with DialogManager, just as each ScreenMappings entry is
        /// registered with ScreenManager along with its parent screen code.
        /// </summary>
        [FoldoutGroup(ScreensAndDialogsTitle, true)]
        public List<DialogMapping> DialogMappings;

        // World Prefabs /////////////////////////////////////////

        [FoldoutGroup(WorldPrefabsTitle, true)]
        public Vector3 DiceRollerPosition;

        /// <summary>
        /// Shown in the UI Presenters foldout; it receives the roller facade, the die presenter
        /// manager and the failure signal.
        /// </summary>
        [FoldoutGroup(UiPresentersTitle, true)]
        public DiceRollerPresenter DiceRollerPresenter;

        /// <summary>
        /// Refreshed on both wallpaper and game changes.
        /// </summary>
        [FoldoutGroup(WorldPrefabsTitle, true)]
        public TablePresenter TablePresenter;

        /// <summary>
        /// Template used by DiePresenterFactory.
        /// </summary>
        [FoldoutGroup(WorldPrefabsTitle, true)]
        public DiePresenter DiePresenterPrefab;

        /// <summary>
        /// Template DiceRollerFactory builds the roller from, placed at DiceRollerPosition.
        /// </summary>
        [FoldoutGroup(WorldPrefabsTitle, true)]
        public DiceRollerFacade DiceRollerPrefab;

        /// <summary>
        /// Template given to DieFactory together with the die config provider.
        /// </summary>
        [FoldoutGroup(WorldPrefabsTitle, true)]
        public DieFacade DiePrefab;

        /// <summary>
        /// Edited inline in the inspector; supplies settings for the world event handler, preset
        /// naming and validation, the dice spawner factories, the dice roller, the shake sensor and
        /// the preloader.
        /// </summary>
        [InlineEditor(InlineEditorModes.GUIOnly)]
        public GlobalConfig GlobalConfig;
    }
}
