// Starts the scene named on the command line (Game by default, or Main, the SDK sample menu), runs
// its frames and reads one command a line from standard input until quit or the end of input.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.RegisterAll();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Game");
        // The first frame builds and starts the scene, the second starts what that made (the
        // game's level), as on a device by the time anyone can tap.
        Engine.Frames(2);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            Run(words);
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "screen":
                Console.Write(Engine.Render());
                break;
            case "wait" when words.Length > 1:
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap" when words.Length > 1:
                GameObject target = GameObject.Find(words[1]);
                if (target == null)
                {
                    Console.WriteLine("no active object " + words[1]);
                    return;
                }
                Engine.Tap(target);
                break;
            case "click" when words.Length > 2:
                Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            default:
                Console.WriteLine("commands: screen | wait S | tap NAME | click NAME METHOD [ARG] | quit");
                break;
        }
    }

    // Does what a UI button bound to METHOD of NAME's scripts does, then runs the frame.
    public static void Click(string objectName, string method, string arg)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            Console.WriteLine("no active object " + objectName);
            return;
        }
        foreach (var script in target.GetComponents<MonoBehaviour>())
        {
            foreach (var m in script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                var ps = m.GetParameters();
                if (m.Name == method && ps.Length == (arg == null ? 0 : 1))
                {
                    object[] values = arg == null ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) };
                    m.Invoke(script, values);
                    Engine.Frame();
                    return;
                }
            }
        }
        Console.WriteLine("no method " + method + " on " + objectName);
    }
}
