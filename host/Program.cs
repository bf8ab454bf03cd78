// The start: boots the game and reads the player's commands from standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Printed at start, and again for any unknown command or wrong argument count.
    /// </summary>
    const string Help = "commands: wait SECONDS | click NAME | drag NAME NAME-or-X,Y | key KEY | pause | show | quit | help";

    public static void Main()
    {
        Host.Boot();
        // One second, 50 frames, lets the Loading scene run before the first command is read.
        Host.Wait(1);
        Console.WriteLine(Help);
        string line;
        // The loop ends on a quit request or at the end of input.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with '#' are skipped without an echo. Every other
            // line is echoed trimmed before it runs.
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            switch (w[0].ToLowerInvariant())
            {
                // The `when` guards send a wrong word count to the default help. A non-numeric
                // wait value makes float.Parse throw.
                case "wait" when w.Length == 2: Host.Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
                case "click" when w.Length == 2: Console.WriteLine(Host.Click(w[1])); break;
                case "drag" when w.Length == 3: Console.WriteLine(Host.Drag(w[1], w[2])); break;
                case "key" when w.Length == 2: Console.WriteLine(Host.Key(w[1])); break;
                // Mimics leaving and returning to the app: focus lost, paused, resumed, focus
                // regained, with no frame run in between.
                case "pause": Engine.Focus(false); Engine.Pause(true); Engine.Pause(false); Engine.Focus(true); Console.WriteLine("paused and back"); break;
                case "show": Console.WriteLine(Host.Screen()); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine(Help); break;
            }
        }
    }
}
