using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using Assets.DiceApp.Scripts.Utility;

namespace Assets.DiceApp.Scripts.Composition
{
    public class Startup
    {
        private readonly NavigationService navigation;
        private readonly PreferencesService preferences;
        private readonly Signal doneSignal;

        public Startup(ScreenManager screenManager, NavigationService navigation, PreferencesService preferences, Signal doneSignal)
        {
            this.navigation = navigation;
            this.preferences = preferences;
            this.doneSignal = doneSignal;
        }

        public void Start()
        {
            // The first run lets the user choose a game; later runs go straight to the main screen.
            ScreenCode firstScreenCode = preferences.GetHasChosenGame() ? ScreenCode.Main : ScreenCode.ChooseGame;

            navigation.NavigateToScreenImmediate(firstScreenCode);

            // The screen opened without its window messages: tell the presenters that the app has started.
            doneSignal.Fire();
        }
    }
}
