// Stand-in for Master Audio's DarkTonic.MasterAudio.MasterAudio: instead of playing a sound group it prints the
// group's name and the master volume to the console, e.g. "[sound] DiceRoll (volume 0.80)"; silent at volume 0.
using System;
using System.Globalization;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        private static float masterVolumeLevel = 1f;

        // The volume every sound plays at, 0 (silent) to 1.
        public static float MasterVolumeLevel
        {
            get { return masterVolumeLevel; }
            set { masterVolumeLevel = value; }
        }

        // Plays the sound group once; true when it played (false at volume 0).
        public static bool PlaySoundAndForget(string sType)
        {
            if (masterVolumeLevel <= 0f)
            {
                return false;
            }
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[sound] {0} (volume {1:F2})", sType, masterVolumeLevel));
            return true;
        }
    }
}
