/*
 * Tracks which screen is current and switches screens by opening and closing their windows.
 * Screens are registered with AddScreen, each with a parent that NavigateUp goes to; the current
 * screen is unset until the first navigation. NavigateToScreen switches by closing the old window
 * and opening the new one, while NavigateToScreenImmediate closes and opens every window at once.
 * Start closes every registered window except the current one, so only screens added before Start
 * are closed there.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.DiceApp.Scripts.Presentation.Windowing
{
    [HideMonoScript]
    public class ScreenManager : MonoBehaviour
    {
        /// <summary>
        /// Add throws when the comparer finds the code already present, and looking up a code never
        /// added throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<ScreenCode, ScreenEntry> screens = new Dictionary<ScreenCode, ScreenEntry>(new ScreenCodeComparer());

        /// <summary>
        /// CurrentScreenCode has no value meaning "none", so this flag marks whether it has been
        /// set; until then NavigateUp does nothing and GetCurrentScreen gives null.
        /// </summary>
        private bool hasCurrentScreen;

        // The screen navigated to last: its window is opening or open, while the previous screen's window may still be closing.
        public ScreenCode CurrentScreenCode { get; private set; }

        // The screen being navigated to; the same as CurrentScreenCode, which changes as soon as a navigation starts.
        public ScreenCode NextScreenCode
        {
            get { return CurrentScreenCode; }
        }

        public bool IsInTransition
        {
            get
            {
                // True while any window, not just the current one, is mid-transition: right after
                // a switch, both the closing and the opening window count.
                return screens.Values.Any(screen =>
                    screen.Window.CurrentState == WindowState.Opening || screen.Window.CurrentState == WindowState.Closing);
            }
        }

        public void Start()
        {
            foreach (KeyValuePair<ScreenCode, ScreenEntry> screen in screens)
            {
                if (hasCurrentScreen && screen.Key == CurrentScreenCode)
                {
                    continue;
                }

                // Windows left inactive in the scene are activated here before being closed.
                screen.Value.Window.gameObject.SetActive(true);
                screen.Value.Window.CloseImmediate();
            }
        }

        public void AddScreen(ScreenCode screenCode, Window window, ScreenCode parentScreenCode)
        {
            screens.Add(screenCode, new ScreenEntry(window, parentScreenCode));
        }

        public void NavigateToScreen(ScreenCode nextScreenCode)
        {
            Window nextWindow = GetWindow(nextScreenCode);
            Window currentWindow = GetCurrentScreen();

            // Navigating to the current screen while its window is open or opening does nothing;
            // if that window is closing or closed, navigation goes on and opens it again.
            if (currentWindow == nextWindow && nextWindow.IsOpenOrOpening())
            {
                return;
            }

            SetCurrentScreenCode(nextScreenCode);

            // When the target is the current screen, its window is not closed, only opened.
            if (currentWindow != null && currentWindow != nextWindow)
            {
                currentWindow.Close();
            }
            nextWindow.Open();
        }

        public void NavigateToScreenImmediate(ScreenCode nextScreenCode)
        {
            Window nextWindow = GetWindow(nextScreenCode);

            SetCurrentScreenCode(nextScreenCode);

            // Every window except the target is closed, not only the current one, so a window
            // still mid-transition is included too.
            foreach (ScreenEntry screen in screens.Values)
            {
                if (screen.Window != nextWindow)
                {
                    screen.Window.CloseImmediate();
                }
            }
            nextWindow.OpenImmediate();
        }

        public void NavigateUp()
        {
            if (!hasCurrentScreen)
            {
                return;
            }

            // Goes through NavigateToScreen, so the switch is animated, and a parent that is
            // already current and open leaves things as they are.
            NavigateToScreen(screens[CurrentScreenCode].ParentScreenCode);
        }

        public Window GetCurrentScreen()
        {
            return hasCurrentScreen ? GetWindow(CurrentScreenCode) : null;
        }

        private void SetCurrentScreenCode(ScreenCode screenCode)
        {
            CurrentScreenCode = screenCode;
            hasCurrentScreen = true;
        }

        private Window GetWindow(ScreenCode screenCode)
        {
            return screens[screenCode].Window;
        }

        private class ScreenEntry
        {
            public readonly Window Window;
            public readonly ScreenCode ParentScreenCode;

            public ScreenEntry(Window window, ScreenCode parentScreenCode)
            {
                this.Window = window;
                this.ParentScreenCode = parentScreenCode;
            }
        }
    }
}
