using System.Collections.Generic;

namespace Assets.DiceApp.Scripts.Utility
{
    public static class IntExtensions
    {
        private static readonly Dictionary<int, string> lookup = new Dictionary<int, string>();

        // Gives the same string instance for the same value, so that frequent UI updates allocate nothing.
        public static string ToStringLookup(this int value)
        {
            string text;
            if (!lookup.TryGetValue(value, out text))
            {
                text = value.ToString();
                lookup.Add(value, text);
            }

            return text;
        }
    }
}
