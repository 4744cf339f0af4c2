/*
 * Builds and wires the main scene's objects in code when the component wakes, then starts the app
 * when Unity calls Start. ComposeObjects creates metadata providers over one shared container,
 * loads result rules and saved preferences, and builds the dice roller and die presenter
 * machinery. It passes these services to scene presenters through their Construct methods.
 * Presenters reach each other only through Signal objects created here, each with one or more
 * listeners added by AddAction. Screen and dialog windows are registered with their managers last,
 * and Start then runs startup, refreshes the audio player's sound pack and preloads.
 */
using Assets.DiceApp.Scripts.Config;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Domain.DiceRoller;
using Assets.DiceApp.Scripts.Domain.ResultRules;
using Assets.DiceApp.Scripts.Domain.Services;
using Assets.DiceApp.Scripts.Metadata;
using Assets.DiceApp.Scripts.Metadata.Die;
using Assets.DiceApp.Scripts.Metadata.DieResult;
using Assets.DiceApp.Scripts.Metadata.DieShape;
using Assets.DiceApp.Scripts.Metadata.Game;
using Assets.DiceApp.Scripts.Metadata.PresetColor;
using Assets.DiceApp.Scripts.Metadata.SoundPack;
using Assets.DiceApp.Scripts.Metadata.Wallpaper;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Preferences.Upgrades;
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
using Assets.DiceApp.Scripts.Presentation.SettingsScreen;
using Assets.DiceApp.Scripts.Presentation.ShakeSensor;
using Assets.DiceApp.Scripts.Presentation.Table;
using Assets.DiceApp.Scripts.Presentation.ThemeScreen;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Assets.DiceApp.Scripts.Utility;

using System.Collections.Generic;
using System.Xml.Serialization;

using UnityEngine;

namespace Assets.DiceApp.Scripts.Composition
{
    public class MainSceneCompositionRoot : MonoBehaviour
    {
        /// <summary>
        /// Scene references, prefabs and settings assigned in the inspector; ComposeObjects takes
        /// every scene object and prefab it wires from here.
        /// </summary>
        public MainSceneCompositionRootConfig Config;

        /// <summary>
        /// Created at the end of ComposeObjects and run from Start.
        /// </summary>
        private Startup startup;

        /// <summary>
        /// Added to this GameObject at runtime by ComposeObjects rather than assigned in the
        /// inspector; Start calls Preload on it.
        /// </summary>
        private Preloader preloader;

        /// <summary>
        /// Composing in Awake means every Construct call has run before this component's Start,
        /// which needs startup and preloader to be set.
        /// </summary>
        public void Awake()
        {
            ComposeObjects();
        }

        /// <summary>
        /// Startup runs first; it holds the done signal that notifies the choose-game screen.
        /// </summary>
        public void Start()
        {
            startup.Start();

            // Calls the same handler the sound-pack signal uses, once at launch, because no
            // sound-pack change has been signalled yet.
            Config.AudioPlayer.OnSoundPackChanged();

            // Preloading comes last, after startup and the audio refresh.
            preloader.Preload();
        }

        private void ComposeObjects()
        {
            // One container provider backs every metadata provider below, and each provider
            // receives it before any metadata is fetched.
            var metadataContainerProvider = new MetadataContainerProvider();
            var dieMetadataProvider = new DieMetadataProvider(metadataContainerProvider);
            var dieShapeMetadataProvider = new DieShapeMetadataProvider(metadataContainerProvider);
            // Die configs combine die and die-shape metadata; the same config provider later feeds
            // DieFactory and the face info for the modify-result dialog.
            var dieConfigProvider = new DieConfigProvider(dieMetadataProvider, dieShapeMetadataProvider);
            var dieResultMetadataProvider = new DieResultMetadataProvider(metadataContainerProvider);
            var presetColorMetadataProvider = new PresetColorMetadataProvider(metadataContainerProvider);
            var wallpaperMetadataProvider = new WallpaperMetadataProvider(metadataContainerProvider);
            var gameMetadataProvider = new GameMetadataProvider(metadataContainerProvider);
            var soundPackMetadataProvider = new SoundPackMetadataProvider(metadataContainerProvider);
            var dieResultCalculator = new DieResultCalculator(dieResultMetadataProvider);

            // Metadata is fetched once, after all providers exist and before any consumer below is
            // built.
            metadataContainerProvider.GetMetadata();

            // The same world event handler goes to the table presenter and the die presenter
            // factory.
            var worldEventHandler = new WorldEventHandler(
                Config.GlobalConfig.WorldEventHandler,
                Config.MainScreenPresenter);
            var resultRuleProcessor = new ResultRuleProcessor();
            var resultRuleLoader = new ResultRuleLoader();

            // Rules are loaded into the processor before it reaches ResultsBarPresenter.
            resultRuleLoader.LoadRules(resultRuleProcessor);

            // The game-level default factory is shared by the default preference factory and the
            // upgrader, and both also read game metadata.
            var defaultGamePreferenceDataFactory = new DefaultGamePreferenceDataFactory(
                gameMetadataProvider, dieMetadataProvider);
            var defaultPreferenceDataFactory = new DefaultPreferenceDataFactory(
                defaultGamePreferenceDataFactory, gameMetadataProvider);
            // Preferences are read as XML of type PreferenceData, so its member names become XML
            // element names and renaming one changes how saved data maps back.
            var preferenceDataLoader = new PreferenceDataLoader(new XmlSerializer(typeof(PreferenceData)));
            // Upgrade steps for the upgrader; UpgradeToVersion1 is the only one, and any further
            // step must be added to this list to take part.
            var upgrades = new List<IPreferenceUpgrade>
            {
                new UpgradeToVersion1()
            };
            var preferenceDataUpgrader = new PreferenceDataUpgrader(
                defaultGamePreferenceDataFactory, gameMetadataProvider, upgrades);
            var preferencesService = new PreferencesService(
                defaultPreferenceDataFactory,
                preferenceDataLoader,
                preferenceDataUpgrader,
                new PresetNameGenerator(Config.GlobalConfig.PresetNameGenerator),
                new PresetValidator(Config.GlobalConfig.PresetValidator));

            // Preferences are loaded, or created from defaults, before any presenter below
            // receives the service.
            preferencesService.LoadOrCreateDefault();

            // Windows are registered with these managers only near the end of this method, and
            // Startup navigates later, from Start.
            var navigationService = new NavigationService(
                Config.ScreenManager, Config.DialogManager);

            Config.TablePresenter.Construct(
                worldEventHandler, wallpaperMetadataProvider, preferencesService);

            var soundListFactory = new SoundListFactory();

            Config.AudioPlayer.Construct(soundListFactory, preferencesService, soundPackMetadataProvider);

            // Domain dice are stored by DieId; the generator wraps each raw value in a DieId, and
            // the two signals carry ids from the roller to the dice roller presenter.
            var dieRepository = new Repository<DieId, DieFacade>();
            var dieIdGenerator = new IdGenerator<DieId>(value => new DieId(value));
            var dieSpawnSignal = new Signal<DieId>();
            var dieDespawnSignal = new Signal<DieId>();
            var dieFactory = new DieFactory(
                Config.DiePrefab, dieConfigProvider);
            // This factory and the die presenter spawner factory read the same
            // GlobalConfig.DiceSpawnerFactory settings.
            var dieSpawnerFactory = new DieSpawnerFactory(
                Config.GlobalConfig.DiceSpawnerFactory, dieMetadataProvider, dieFactory);
            var diceRollerFactory = new DiceRollerFactory(
                Config.DiceRollerPrefab, Config.GlobalConfig.DiceRoller, dieSpawnerFactory, dieResultCalculator, dieSpawnSignal, dieDespawnSignal);
            // The roller facade is created at the configured position with the id generator and
            // die repository.
            var diceRollerFacade = diceRollerFactory.Create(
                Config.DiceRollerPosition, dieIdGenerator, dieRepository);

            // These lambdas read Config.DiceRollerPresenter anew each time a signal fires; that
            // presenter's Construct call comes further down.
            dieSpawnSignal.AddAction((die) => Config.DiceRollerPresenter.OnSpawnedDie(die));
            dieDespawnSignal.AddAction((die) => Config.DiceRollerPresenter.OnDespawnedDie(die));

            var diePresenterFactory = new DiePresenterFactory(
                Config.DiePresenterPrefab, dieMetadataProvider, worldEventHandler, Config.AudioPlayer);
            var diePresenterSpawnerFactory = new DiePresenterSpawnerFactory(
                Config.GlobalConfig.DiceSpawnerFactory, dieMetadataProvider, diePresenterFactory);
            // The spawner is a scene component; reparenting puts it in the dice roller presenter's
            // hierarchy.
            var diePresenterSpawner = diePresenterSpawnerFactory.Create();

            diePresenterSpawner.transform.SetParent(Config.DiceRollerPresenter.transform);

            var diePresenterRepository = new Repository<DieId, DiePresenter>();
            // Links domain dice with their presenters, which are kept in a second repository keyed
            // by the same DieId.
            var diePresenterManager = new DiePresenterManager(
                dieRepository, diePresenterRepository, diePresenterSpawner);
            // Dice roller failures travel by signal from DiceRollerPresenter to
            // MainScreenPresenter.
            var diceRollerFailedEvent = new Signal<DiceRollerFailureCode>();

            Config.DiceRollerPresenter.Construct(
                diceRollerFacade, diePresenterManager, Config.AudioPlayer, diceRollerFailedEvent);
            // A method group binds to the instance held in Config now, whereas the lambdas used
            // elsewhere read the Config field each time the signal fires.
            diceRollerFailedEvent.AddAction(Config.MainScreenPresenter.OnDiceRollerFailed);

            Config.GlobalEventHandler.Construct(navigationService);

            // The jerk sensor reads the accelerometer with GlobalConfig settings. The shake sensor
            // holds it and deviceShookEvent, which calls GlobalEventHandler.OnDeviceShook.
            var jerkSensor = new JerkSensor(
                Config.GlobalConfig.ShakeSensor.JerkSensorSettings,
                new InputAccelerometer());
            var deviceShookEvent = new Signal();

            Config.ShakeSensor.Construct(Config.GlobalConfig.ShakeSensor, jerkSensor, deviceShookEvent, preferencesService);
            deviceShookEvent.AddAction(() => Config.GlobalEventHandler.OnDeviceShook());

            // MainScreenPresenter and RadialMenuDialogPresenter are handed to each other; both
            // already exist as scene objects, so either may be constructed first.
            Config.MainScreenPresenter.Construct(
                Config.DiceRollerPresenter,
                navigationService,
                Config.AudioPlayer,
                preferencesService,
                Config.DieDragPresenter,
                Config.TraceSelectPresenter,
                Config.RadialMenuDialogPresenter);

            var dieButtonFactory = new DieButtonFactory(dieMetadataProvider, Config.DieButtonPrefab);

            Config.DiceBarPresenter.Construct(
                Config.DiceRollerPresenter, dieButtonFactory, navigationService, dieMetadataProvider, preferencesService);

            var presetButtonFactory = new PresetButtonFactory(
                preferencesService, Config.PresetButtonPrefab, presetColorMetadataProvider);
            // Both the presets bar and the create-preset dialog hold this signal; the delete and
            // overwrite dialogs listen to it.
            var presetActivatedEvent = new Signal<string>();

            Config.PresetsBarPresenter.Construct(
                Config.DiceRollerPresenter, presetButtonFactory, navigationService, preferencesService, presetActivatedEvent);
            presetActivatedEvent.AddAction(Config.DeletePresetDialogPresenter.OnPresetSelected);
            presetActivatedEvent.AddAction(Config.OverwritePresetDialogPresenter.OnPresetSelected);

            var resultPresenterFactory = new ResultPresenterFactory(
                dieResultMetadataProvider, Config.ResultPresenterPrefab);

            Config.ResultsBarPresenter.Construct(
                Config.DiceRollerPresenter, dieResultMetadataProvider, resultPresenterFactory, resultRuleProcessor, preferencesService);

            Config.DieDragPresenter.Construct(
                Config.DiceRollerPresenter);

            // One settings change fans out to the presets bar, the results bar and the audio
            // player.
            var settingsChangedEvent = new Signal();

            Config.SettingsScreenPresenter.Construct(
                navigationService, Config.AudioPlayer, preferencesService, settingsChangedEvent);
            settingsChangedEvent.AddAction(() => Config.PresetsBarPresenter.OnSettingsChanged());
            settingsChangedEvent.AddAction(() => Config.ResultsBarPresenter.OnSettingsChanged());
            settingsChangedEvent.AddAction(() => Config.AudioPlayer.OnSettingsChanged());

            // Only ChooseGameScreenPresenter holds this signal; a game change refreshes the
            // drawer, both bars, the table wallpaper, audio and the theme screen.
            var gameChangedEvent = new Signal();

            gameChangedEvent.AddAction(Config.NavigationDrawerPresenter.OnGameChanged);
            gameChangedEvent.AddAction(() => Config.PresetsBarPresenter.OnGameChanged());
            gameChangedEvent.AddAction(() => Config.DiceBarPresenter.OnGameChanged());
            gameChangedEvent.AddAction(() => Config.TablePresenter.OnWallpaperChanged());
            gameChangedEvent.AddAction(() => Config.AudioPlayer.OnGameChanged());
            gameChangedEvent.AddAction(() => Config.ThemeScreenPresenter.OnGameChanged());

            Config.ChooseGameScreenPresenter.Construct(navigationService, Config.AudioPlayer, preferencesService, gameMetadataProvider,
                new GameButtonFactory(gameMetadataProvider, Config.GameButtonPrefab), gameChangedEvent);
            Config.ThemeScreenPresenter.Construct(
                navigationService, Config.AudioPlayer, preferencesService, gameMetadataProvider, wallpaperMetadataProvider, soundPackMetadataProvider);

            // Wallpaper changes reach the table and the theme screen; the choose-wallpaper screen
            // holds the signal.
            var wallpaperChangedEvent = new Signal();
            var wallpaperToggleFactory = new WallpaperToggleFactory(
                wallpaperMetadataProvider, Config.WallpaperTogglePrefab);

            Config.ChooseWallpaperScreenPresenter.Construct(
                navigationService, Config.AudioPlayer, preferencesService, wallpaperChangedEvent, wallpaperToggleFactory, wallpaperMetadataProvider);
            wallpaperChangedEvent.AddAction(() => Config.TablePresenter.OnWallpaperChanged());
            wallpaperChangedEvent.AddAction(() => Config.ThemeScreenPresenter.OnThemeChanged());

            // Sound pack changes reach the audio player and the theme screen.
            var soundPackChangedEvent = new Signal();
            var soundPackToggleFactory = new SoundPackToggleFactory(
                soundPackMetadataProvider, Config.SoundPackTogglePrefab);

            Config.ChooseSoundPackScreenPresenter.Construct(
                navigationService, Config.AudioPlayer, preferencesService, soundPackChangedEvent, soundPackToggleFactory, soundPackMetadataProvider);
            soundPackChangedEvent.AddAction(() => Config.AudioPlayer.OnSoundPackChanged());
            soundPackChangedEvent.AddAction(() => Config.ThemeScreenPresenter.OnThemeChanged());

            Config.ShopScreenPresenter.Construct(
                navigationService, Config.AudioPlayer);
            Config.HelpScreenPresenter.Construct(
                navigationService, Config.AudioPlayer);
            Config.CreditsScreenPresenter.Construct(
                navigationService, Config.AudioPlayer);

            // Face info for the modify-result dialog comes from the same die configs that
            // DieFactory uses.
            var diePatternFaceInfoProvider = new DiePatternFaceInfoProvider(dieConfigProvider);
            var facePresenterFactory = new FacePresenterFactory(
                Config.FaceButtonPrefab);

            Config.ModifyResultDialogPresenter.Construct(Config.DiceRollerPresenter,
                facePresenterFactory, diePatternFaceInfoProvider, navigationService, Config.AudioPlayer);

            // Both the create and the delete preset dialogs hold this signal, so either one
            // reaches the presets bar through its single listener.
            var presetCreatedEvent = new Signal();
            var presetColorToggleFactory = new PresetColorToggleFactory(
                presetColorMetadataProvider, Config.PresetColorTogglePrefab);
            // FailedPresetDialogPresenter is bound here by method group, before its own Construct
            // call further down.
            var presetValidationFailureEvent = new Signal<PresetValidationResult>();

            Config.CreatePresetDialogPresenter.Construct(
                navigationService,
                Config.AudioPlayer,
                preferencesService,
                Config.DiceRollerPresenter,
                presetActivatedEvent,
                presetCreatedEvent,
                presetValidationFailureEvent,
                presetColorMetadataProvider,
                presetColorToggleFactory);
            presetCreatedEvent.AddAction(Config.PresetsBarPresenter.OnPresetsChanged);
            presetValidationFailureEvent.AddAction(Config.FailedPresetDialogPresenter.OnFailedToCreatePreset);

            Config.DeletePresetDialogPresenter.Construct(
                navigationService, Config.AudioPlayer, preferencesService, presetCreatedEvent);

            // Overwrite confirmations go back to the create-preset dialog.
            var presetOverwrittenEvent = new Signal();

            Config.OverwritePresetDialogPresenter.Construct(
               navigationService, Config.AudioPlayer, presetOverwrittenEvent);
            presetOverwrittenEvent.AddAction(Config.CreatePresetDialogPresenter.OnOverwritePresetConfirmed);

            Config.DiceLimitDialogPresenter.Construct(
                navigationService, Config.AudioPlayer);
            Config.FailedPresetDialogPresenter.Construct(
                navigationService, Config.AudioPlayer);
            Config.RadialMenuDialogPresenter.Construct(
                Config.DiceRollerPresenter,
                navigationService,
                Config.AudioPlayer,
                Config.MainScreenPresenter,
                preferencesService);
            Config.NavigationDrawerPresenter.Construct(
                navigationService,
                Config.AudioPlayer,
                preferencesService,
                gameMetadataProvider);

            var dieToggleFactory = new DieToggleFactory(
                dieMetadataProvider,
                Config.DieTogglePrefab);
            // Changes made in the choose-dice dialog go to the dice bar.
            var dieChangedEvent = new Signal();

            Config.ChooseDiceDialogPresenter.Construct(
                dieMetadataProvider,
                gameMetadataProvider,
                navigationService,
                Config.AudioPlayer,
                dieToggleFactory,
                preferencesService,
                dieChangedEvent);
            dieChangedEvent.AddAction(Config.DiceBarPresenter.OnActiveDiceChanged);

            // Each screen is registered with its window and parent screen code; dialogs follow,
            // with no parent.
            foreach (var mapping in Config.ScreenMappings)
            {
                Config.ScreenManager.AddScreen(mapping.ScreenCode, mapping.Window, mapping.ParentScreenCode);
            }
            foreach (var mapping in Config.DialogMappings)
            {
                Config.DialogManager.AddDialog(mapping.DialogCode, mapping.Window);
            }

            // The done signal passed to Startup calls ChooseGameScreenPresenter.OnAppStarted.
            var doneEvent = new Signal();
            doneEvent.AddAction(Config.ChooseGameScreenPresenter.OnAppStarted);

            startup = new Startup(
                Config.ScreenManager, navigationService, preferencesService, doneEvent);

            // AddComponent runs the new Preloader's Awake during the call when this GameObject is
            // active; Construct follows, and Start calls Preload later.
            preloader = gameObject.AddComponent<Preloader>();
            preloader.Construct(
                Config.GlobalConfig.Preloader,
                dieMetadataProvider,
                Config.DiceRollerPresenter);
        }
    }
}
