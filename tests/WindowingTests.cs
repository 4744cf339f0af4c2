/*
 * Tests Window and ScreenManager on bare GameObjects, without a scene. Each test resets the driver
 * and builds windows with a message recorder and a 0.5 s transition, starting closed. The tests
 * then advance simulated time past that duration, usually by 0.6 s. They check each window's
 * state, its active flag and the order of the window messages it received.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Presentation.Windowing;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace DiceApp.Tests
{
    // Records the window messages its object receives.
    public class WindowMessageLog : MonoBehaviour
    {
        /// <summary>
        /// Messages are appended in arrival order, so tests compare the whole list or its tail.
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        public void OnWindowOpening() => Messages.Add("Opening");
        public void OnWindowOpen() => Messages.Add("Open");
        public void OnWindowClosing() => Messages.Add("Closing");
        public void OnWindowClosed() => Messages.Add("Closed");
    }

    public class WindowingTests
    {
        public WindowingTests()
        {
            Driver.Reset();
        }

        private static Window CreateWindow(string name)
        {
            var gameObject = new GameObject(name);
            gameObject.AddComponent<WindowMessageLog>();
            var window = gameObject.AddComponent<Window>();
            window.TransitionDuration = 0.5f;
            // Closing immediately starts each window Closed and inactive. The second test shows
            // immediate calls send no messages, so the log starts empty.
            window.CloseImmediate();
            return window;
        }

        private static List<string> Log(Window window)
        {
            return window.GetComponent<WindowMessageLog>().Messages;
        }

        [Fact]
        public void WindowSendsItsMessagesAroundItsTransitions()
        {
            var window = CreateWindow("Dialog");

            window.Open();
            Assert.True(window.gameObject.activeSelf);
            Assert.Equal(WindowState.Opening, window.CurrentState);
            // At 0.3 s into the 0.5 s transition only Opening has arrived. Open follows once the
            // transition ends, by 0.6 s.
            Driver.RunSeconds(0.3f);
            Assert.Equal(new[] { "Opening" }, Log(window));
            Driver.RunSeconds(0.3f);
            Assert.Equal(WindowState.Open, window.CurrentState);

            window.Close();
            Assert.Equal(WindowState.Closing, window.CurrentState);
            Driver.RunSeconds(0.6f);
            Assert.Equal(WindowState.Closed, window.CurrentState);
            Assert.False(window.gameObject.activeSelf);
            Assert.Equal(new[] { "Opening", "Open", "Closing", "Closed" }, Log(window));

            // Opened again while it closes: the close still ends for its receivers before the opening.
            window.Open();
            Driver.RunSeconds(0.6f);
            window.Close();
            Driver.RunSeconds(0.1f);
            window.Open();
            // Skipping 6 drops the first cycle's four messages and the second open's Opening and
            // Open. What remains is this close and the reopening.
            Assert.Equal(new[] { "Closing", "Closed", "Opening" }, Log(window).Skip(6));
        }

        [Fact]
        public void ImmediateOpenAndCloseSendNoMessages()
        {
            var window = CreateWindow("Dialog");

            window.OpenImmediate();
            Assert.Equal(WindowState.Open, window.CurrentState);
            Assert.True(window.gameObject.activeSelf);
            window.CloseImmediate();
            // Waiting past the transition shows that no late message follows the immediate calls.
            Driver.RunSeconds(0.6f);

            Assert.Equal(WindowState.Closed, window.CurrentState);
            Assert.False(window.gameObject.activeSelf);
            Assert.Empty(Log(window));
        }

        [Fact]
        public void ScreenManagerNavigatesToScreensAndUpToTheirParents()
        {
            var manager = new GameObject("Screens").AddComponent<ScreenManager>();
            Window main = CreateWindow("Main"), theme = CreateWindow("Theme"), wallpaper = CreateWindow("Wallpaper");
            // The third argument is the screen that NavigateUp leads to: Main for Main and Theme,
            // and Theme for ChooseWallpaper.
            manager.AddScreen(ScreenCode.Main, main, ScreenCode.Main);
            manager.AddScreen(ScreenCode.Theme, theme, ScreenCode.Main);
            manager.AddScreen(ScreenCode.ChooseWallpaper, wallpaper, ScreenCode.Theme);
            manager.NavigateToScreenImmediate(ScreenCode.Main);
            Driver.RunFrames(1);

            manager.NavigateToScreen(ScreenCode.Theme);
            // The current screen changes at once, while Main is still closing and the transition
            // is running.
            Assert.Equal(ScreenCode.Theme, manager.CurrentScreenCode);
            Assert.True(manager.IsInTransition);
            Assert.Equal(WindowState.Closing, main.CurrentState);
            Driver.RunSeconds(0.6f);
            Assert.False(manager.IsInTransition);
            Assert.False(main.gameObject.activeSelf);
            Assert.Equal(WindowState.Open, theme.CurrentState);

            manager.NavigateToScreen(ScreenCode.ChooseWallpaper);
            Driver.RunSeconds(0.6f);
            manager.NavigateUp();
            Driver.RunSeconds(0.6f);
            Assert.Equal(ScreenCode.Theme, manager.CurrentScreenCode);
            Assert.Same(theme, manager.GetCurrentScreen());
            // Theme was opened, closed for the wallpaper screen, and opened again by NavigateUp.
            Assert.Equal(new[] { "Opening", "Open", "Closing", "Closed", "Opening", "Open" }, Log(theme));
            Assert.False(wallpaper.gameObject.activeSelf);

            manager.NavigateUp();
            Driver.RunSeconds(0.6f);
            Assert.Equal(ScreenCode.Main, manager.CurrentScreenCode);
            Assert.Equal(WindowState.Open, main.CurrentState);
            // Main's log starts at Closing because the immediate navigation to it sent nothing.
            Assert.Equal(new[] { "Closing", "Closed", "Opening", "Open" }, Log(main));
        }
    }
}
