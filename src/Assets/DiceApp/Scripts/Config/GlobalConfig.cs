/*
 * A ScriptableObject asset, made from the editor's DiceApp/Global Config menu, that holds one
 * serialized settings block for each of several services.
 */
using Assets.DiceApp.Scripts.Composition;
using Assets.DiceApp.Scripts.Domain.DiceRoller;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.MainScreen;
using Assets.DiceApp.Scripts.Presentation.ShakeSensor;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Config
{
    [CreateAssetMenu(fileName = "GlobalConfig", menuName = "DiceApp/Global Config")]
    public class GlobalConfig : ScriptableObject
    {
        public WorldEventHandlerConfig WorldEventHandler;

        public PresetNameGeneratorConfig PresetNameGenerator;

        public PresetValidatorConfig PresetValidator;

        public DiceSpawnerFactoryConfig DiceSpawnerFactory;

        public DiceRollerConfig DiceRoller;

        public ShakeSensorConfig ShakeSensor;

        /// <summary>
        /// Holds the kind of settings Preloader.Construct takes.
        /// </summary>
        public PreloaderConfig Preloader;
    }
}
