// The example's start: it plays the engine's part (see Host) and takes one command a line from
// standard input, starting in the Menu scene:
//   down X Y, up X Y   the mouse button pressed or released at screen point X Y (one frame)
//   wait N             N frames
//   load NAME          GlobalScript.Start(NAME), as a menu's button would (one frame)
// After each line it prints what the last OnGUI pass drew; the scripts' logs come as they happen.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.WriteLine("Config.xml is kept in " + Application.persistentDataPath);
        var host = new Host();
        host.Load("Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if ((word[0] == "down" || word[0] == "up") && word.Length == 3 && float.TryParse(word[1], out float x) && float.TryParse(word[2], out float y))
            {
                host.Mouse(word[0] == "down", x, y);
            }
            else if (word[0] == "wait" && word.Length == 2 && int.TryParse(word[1], out int frames))
            {
                for (int i = 0; i < frames; i++)
                {
                    host.Frame();
                }
            }
            else if (word[0] == "load" && word.Length == 2)
            {
                GlobalScript.Start(word[1]);
                host.Frame();
            }
            else
            {
                Console.WriteLine("commands: down X Y, up X Y, wait N, load NAME");
                continue;
            }
            Report(host);
        }
    }

    static void Report(Host host)
    {
        string status = "[" + Application.loadedLevelName + "] time scale " + Time.timeScale;
        var ball = host.Find("ball");
        if (ball != null)
        {
            status += ", camera " + string.Join(" ", host.ActiveCameras()) + ", ball at " + ball.transform.position;
        }
        Console.WriteLine(status);
        foreach (var d in GUI.drawn)
        {
            Console.WriteLine("  " + d.kind + " " + d.rect + " \"" + d.text + "\" " + d.style.name);
        }
    }
}
