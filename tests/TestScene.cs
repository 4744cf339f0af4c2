/*
 * A base class for scene tests, giving each test the same starting state and the helpers it acts
 * through. The constructor sends console output and errors into buffers, resets the driver,
 * deletes saved preferences, registers the scenes and seeds Unity's random generator. Dispose
 * undoes the console redirection and fails the test if a script threw. A test usually calls
 * StartApp first, which writes preferences and then loads Main, and then uses the path lookups and
 * input helpers. Each input helper advances simulated time after acting, so the UI has settled
 * before the test's next assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Assets.DiceApp.Scripts.Composition;
using Assets.DiceApp.Scripts.Domain.Die;
using Assets.DiceApp.Scripts.Domain.DieResult;
using Assets.DiceApp.Scripts.Preferences;
using Assets.DiceApp.Scripts.Presentation.Die;
using DiceApp.Example;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

namespace DiceApp.Tests
{
    // The Main scene as the host builds it, and the user's touches, keys and shakes as the host's commands make them.
    public abstract class SceneTest : IDisposable
    {
        protected const string MainScreen = "Canvas/Main";
        protected const string DiceBar = "Canvas/Main/DiceBar/Content/";
        protected const string Results = "Canvas/Main/ResultsBar/Bar/Display/Content/";
        protected const string Drawer = "Canvas/NavigationDrawer/";

        /// <summary>
        /// Field initializers run before the constructor body, so these hold whatever writers were
        /// active before the redirection, and Dispose puts exactly those back.
        /// </summary>
        private readonly TextWriter consoleOut = Console.Out;
        private readonly TextWriter consoleError = Console.Error;
        private readonly StringWriter output = new StringWriter();
        private readonly StringWriter errors = new StringWriter();

        protected SceneTest()
        {
            Console.SetOut(output);
            Console.SetError(errors);
            Driver.Reset();
            // Without this, a test that never calls StartApp would find the file a previous test
            // saved.
            TestSetup.DeletePreferences();
            Scenes.Register();
            // A fixed seed makes Unity's random draws repeat from run to run, so dice results can
            // be asserted.
            Random.InitState(1234);
        }

        public void Dispose()
        {
            Console.SetOut(consoleOut);
            Console.SetError(consoleError);
            // The console and the driver are restored before the assertion below, so a failing
            // check still leaves a clean state for the next test.
            Driver.Reset();
            // The lifecycle logs a script's exception and carries on, as Unity does: none may have happened.
            Assert.DoesNotContain(errors.ToString().Split('\n'), line => line.StartsWith("Exception:"));
        }

        /// <summary>
        /// Both properties are evaluated on every access, so they reflect whichever scene is
        /// currently loaded.
        /// </summary>
        protected static MainSceneCompositionRootConfig Config => Lookup.Config;

        protected static List<DiePresenter> Dice => Lookup.Dice();

        // Saves preferences as an earlier run would have left them (the game chosen), then loads the Main scene.
        protected static void StartApp(GameCode game = GameCode.ExampleDice, Action<PreferencesService> prepare = null)
        {
            var preferences = TestSetup.CreatePreferencesService();
            // The settings below are applied on top of whatever was loaded or created here.
            preferences.LoadOrCreateDefault();
            preferences.SetHasChosenGame(true);
            preferences.SetCurrentGame(game);
            // The callback runs after the game is set and before Save, so its changes can override
            // those settings and are written to the file that LoadMain reads.
            prepare?.Invoke(preferences);
            preferences.Save();
            LoadMain();
        }

        protected static void LoadMain()
        {
            Driver.LoadScene(Scenes.Main);
            Driver.RunSeconds(2f); // past the preloader
        }

        // The sound lines printed since the last call.
        protected string TakeSounds()
        {
            // Lines are trimmed before the prefix test, so indented or "\r"-ended lines still
            // match.
            var lines = output.ToString().Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith("[sound]")).ToList();
            // This clears all captured output, not only the sound lines, so the next call sees
            // only what was printed after this one. The separate errors buffer checked in Dispose
            // is left untouched.
            output.GetStringBuilder().Clear();
            return string.Join("\n", lines);
        }

        protected static PreferenceData SavedPreferences()
        {
            // Reads the file on disk rather than the service's memory, so it shows what was
            // actually saved.
            using (var reader = new StreamReader(TestSetup.PreferencesFile))
            {
                return (PreferenceData)new XmlSerializer(typeof(PreferenceData)).Deserialize(reader);
            }
        }

        protected static GameObject Find(string path)
        {
            var found = Lookup.Find(path);
            // Fails the test, naming the path, when the object is missing or hidden because it or
            // a parent is inactive. IsActive answers the same question without failing.
            Assert.True(found != null && found.activeInHierarchy, "no active object at " + path);
            return found;
        }

        protected static bool IsActive(string path)
        {
            var found = Lookup.Find(path);
            return found != null && found.activeInHierarchy;
        }

        protected static string TextAt(string path)
        {
            return Find(path).GetComponent<Text>().text;
        }

        // The value the results bar shows for a result type, 0 when hidden.
        protected static int Shown(DieResultType type)
        {
            // The segment is built from the enum's name. For Number this gives Results +
            // "NumberResult/NumericContent/LargeValueText", and every other type uses
            // SymbolicContent/SmallValueText.
            string path = Results + type + "Result/" + (type == DieResultType.Number ? "NumericContent/LargeValueText" : "SymbolicContent/SmallValueText");
            // If the text is not an integer, int.Parse throws and the test fails.
            return IsActive(path) ? int.Parse(TextAt(path)) : 0;
        }

        protected static int ResultOf(DiePresenter die, DieResultType type)
        {
            // Reads the roller's stored result for the die's Id, not what the screen shows. Shown
            // covers the screen.
            return Config.DiceRollerPresenter.GetResultSetFor(die.Id).GetValueFor(type);
        }

        protected static void Click(string path, float settle = 0.5f)
        {
            Commands.Click(Find(path));
            Driver.RunSeconds(settle);
        }

        protected static void ClickTimes(string path, int count)
        {
            // Each click settles for 0.1 s and the last one for a further 0.5 s, so a count of 3
            // takes 0.8 s. A count of 0 only waits the 0.5 s.
            for (int i = 0; i < count; i++)
            {
                Click(path, 0.1f);
            }
            Driver.RunSeconds(0.5f);
        }

        protected static void Hold(string path)
        {
            Commands.Hold(Find(path));
            Driver.RunSeconds(0.5f);
        }

        protected static void Type(string path, string text)
        {
            Commands.Type(Find(path), text);
            Driver.RunSeconds(0.5f);
        }

        protected static void Slide(string path, float value)
        {
            Commands.Slide(Find(path), value);
            Driver.RunSeconds(0.5f);
        }

        protected static void Back()
        {
            Driver.PressKey(KeyCode.Escape);
            Driver.RunSeconds(0.5f);
        }

        protected static void TapDie(DiePresenter die, int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                Commands.Tap(die.gameObject, Lookup.ScreenPositionOf(die));
                // Six frames pass between taps and thirty after the last. A count of 0 taps
                // nothing and runs no frames.
                Driver.RunFrames(i < count - 1 ? 6 : 30);
            }
        }

        // A free spot of the table: the screen's edge beside the dice bar, where the solver never puts a die.
        protected static readonly Vector2 FreeSpot = new Vector2(40f, 960f);

        protected static void TapTable()
        {
            Commands.Tap(Config.TablePresenter.gameObject, FreeSpot);
            Driver.RunSeconds(0.5f);
        }

        // Press the table, drag across it (entering the given dice on the way, as the finger passes them) and let go.
        protected static void DragTable(Vector2 start, Vector2 end, params DiePresenter[] passedDice)
        {
            var table = Config.TablePresenter.gameObject;
            Driver.PointerDown(table, start);
            Driver.RunFrames(1);
            Driver.BeginDrag(table, start);
            // Six steps each move a sixth of the way. For example, from (0,0) to (600,0) the drag
            // reaches x = 100, 200 … 600.
            for (int step = 1; step <= 6; step++)
            {
                Vector2 point = start + (end - start) * (step / 6f);
                // The first passedDice.Length steps each enter one die, before that step's drag
                // event. A seventh die or later is never entered.
                if (step <= passedDice.Length)
                {
                    Driver.PointerEnter(passedDice[step - 1].gameObject, Lookup.ScreenPositionOf(passedDice[step - 1]));
                }
                Driver.Drag(table, point);
                Driver.RunFrames(1);
            }
            // The release order is pointer up, then click, then end drag.
            Driver.PointerUp(table, end);
            Driver.PointerClick(table, end);
            Driver.EndDrag(table, end);
            Driver.RunSeconds(0.5f);
        }

        // Press a die, drag it to a screen point in steps and let it go; true when it was lifted on the way.
        protected static bool DragDie(DiePresenter die, Vector2 end)
        {
            // The start point is taken before the press, from the die's resting place.
            Vector2 start = Lookup.ScreenPositionOf(die);
            bool lifted = false;
            Driver.PointerDown(die.gameObject, start);
            Driver.RunFrames(1);
            Driver.BeginDrag(die.gameObject, start);
            for (int step = 1; step <= 8; step++)
            {
                Driver.Drag(die.gameObject, start + (end - start) * (step / 8f));
                Driver.RunFrames(2);
                // The state is sampled after each of the eight steps, so a lift seen at any step
                // counts even if it ended before the release.
                lifted |= die.CurrentState == DieStateCode.Lifting;
            }
            Driver.PointerUp(die.gameObject, end);
            Driver.PointerClick(die.gameObject, end);
            Driver.EndDrag(die.gameObject, end);
            Driver.RunSeconds(0.5f);
            return lifted;
        }
    }
}
