// Stand-in for Unity's UnityEngine.Application: persistentDataPath is $DICEAPP_PERSISTENT_DATA_PATH when set,
// else a DiceApp folder in the user's local application data.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // Unity derives this path from the company and product names. Here, an environment
                // variable or a fixed folder sets it.
                string path = Environment.GetEnvironmentVariable("DICEAPP_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    string baseFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (string.IsNullOrEmpty(baseFolder))
                    {
                        baseFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
                    }
                    path = Path.Combine(baseFolder, "DiceApp");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
