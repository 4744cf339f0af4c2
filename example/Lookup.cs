/*
 * Resolves slash paths to scene objects and back, lists the dice on the table, and converts dice
 * and UI objects into screen positions for Commands. Find and PathOf share one naming rule: only
 * active siblings with the same name are numbered, so the path PathOf prints for an active object
 * leads Find back to that object. The dice helpers read everything through the composition root's
 * config, and Dice returns an empty list while the main scene is absent.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.DiceApp.Scripts.Composition;
using Assets.DiceApp.Scripts.Presentation.Die;
using UnityEngine;
using UnityEngine.StandIn;
using Object = UnityEngine.Object;

namespace DiceApp.Example
{
    // Finding the scene's objects for the host's commands and printout (reads only).
    // A path names an object from its scene root: "Canvas/Main/RollButton". When active siblings share a name,
    // "Name#2" is the second of them (the printout writes the suffix only then).
    public static class Lookup
    {
        public static MainSceneCompositionRoot Root
        {
            // Searches the whole scene on each read; the result is null until the main scene's
            // root exists, which is what Commands.Start waits for.
            get { return Object.FindObjectsOfType<MainSceneCompositionRoot>().FirstOrDefault(); }
        }

        public static MainSceneCompositionRootConfig Config
        {
            get { return Root?.Config; }
        }

        public static GameObject Find(string path)
        {
            IEnumerable<Transform> candidates = Driver.SceneRoots.Select(root => root.transform);
            Transform found = null;
            // Leading and trailing slashes are ignored, so "/Canvas/Main/" is the same path as
            // "Canvas/Main".
            foreach (string segment in path.Trim('/').Split('/'))
            {
                string name = segment;
                int index = 1;
                int hash = segment.LastIndexOf('#');
                // A # counts as a suffix only after at least one character and before an integer;
                // otherwise the whole segment is the name.
                if (hash > 0 && int.TryParse(segment.Substring(hash + 1), out int parsed))
                {
                    name = segment.Substring(0, hash);
                    index = parsed;
                }
                var matches = candidates.Where(t => t.name == name).ToList();
                var active = matches.Where(t => t.gameObject.activeSelf).ToList();
                // Takes the index-th active match. When there is none and the index is 1, it falls
                // back to the first match even if that match is inactive, which is how paths reach
                // hidden screens. "Main#2" with only one active Main yields null.
                found = index <= active.Count ? active[index - 1] : (index == 1 ? matches.FirstOrDefault() : null);
                if (found == null)
                {
                    return null;
                }
                // The next segment searches only the found object's direct children.
                candidates = found.Cast<Transform>();
            }
            return found?.gameObject;
        }

        public static string PathOf(GameObject gameObject)
        {
            var segments = new List<string>();
            for (Transform t = gameObject.transform; t != null; t = t.parent)
            {
                IEnumerable<Transform> siblings = t.parent != null ? t.parent.Cast<Transform>() : Driver.SceneRoots.Select(r => r.transform);
                var twins = siblings.Where(s => s.name == t.name && s.gameObject.activeSelf).ToList();
                // Numbers a segment only when more than one active sibling shares its name and
                // this object is one of them. The number counts active siblings in child order, as
                // Find does.
                segments.Add(twins.Count > 1 && twins.Contains(t) ? t.name + "#" + (twins.IndexOf(t) + 1) : t.name);
            }
            segments.Reverse();
            return string.Join("/", segments);
        }

        // The dice on the table (not those fading out), by number: a die's number is its DieId.
        public static List<DiePresenter> Dice()
        {
            var config = Config;
            if (config == null)
            {
                return new List<DiePresenter>();
            }
            // Presenters whose Number is 0 or below are dropped, and the rest are sorted by
            // Number.
            return config.DiceRollerPresenter.GetComponentsInChildren<DiePresenter>()
                .Where(die => !die.IsDisappearing && Number(die) > 0)
                .OrderBy(Number).ToList();
        }

        public static int Number(DiePresenter die)
        {
            // Reads the Id through its string form, so this works only while that form is an
            // integer.
            return int.Parse(die.Id.ToString());
        }

        public static DiePresenter Die(int number)
        {
            return Dice().FirstOrDefault(die => Number(die) == number);
        }

        public static Vector2 ScreenPositionOf(DiePresenter die)
        {
            // Needs the main scene, because Config is dereferenced without a check.
            Vector3 point = Config.TraceSelectPresenter.ProjectionCamera.WorldToScreenPoint(die.transform.position);
            return new Vector2(point.x, point.y);
        }

        // UI objects sit in screen pixels (the canvas is at the screen's centre).
        public static Vector2 ScreenPositionOf(GameObject uiObject)
        {
            // The world position is read directly as screen pixels.
            Vector3 position = uiObject.transform.position;
            return new Vector2(position.x, position.y);
        }
    }
}
