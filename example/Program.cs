using System;

namespace DiceApp.Example
{
    // The host: plays Unity's part for the app. Loads Splash (then Main), runs frames at 60 per second of game time,
    // and reads commands from standard input, one a line (see Commands.Help).
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Register();
            var commands = new Commands(Console.Out);
            commands.Start();
            string line;
            while ((line = Console.ReadLine()) != null && commands.Execute(line))
            {
            }
            return 0;
        }
    }
}
