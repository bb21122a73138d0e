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
            case "drag" when words.Length > 3:
                GameObject target = words[0] == "tap" && words.Length > 2 ? Nth(words[1], int.Parse(words[2])) : GameObject.Find(words[1]);
                if (target == null)
                {
                    Console.WriteLine("no active object " + words[1]);
                    return;
                }
                if (words[0] == "tap")
                {
                    Engine.Tap(target);
                }
                else
                {
                    Drag(target, float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
                }
                // What the gesture set off (the ad network's answers) arrives in the next frame.
                Engine.Frame();
                break;
            case "click" when words.Length > 2:
                Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            default:
                Console.WriteLine("commands: screen | wait S | tap NAME [N] | drag NAME DX DY | click NAME METHOD [ARG] | quit");
                break;
        }
    }

    // The Nth active object of that name (1 = the first) in the order the screen prints them,
    // under the root of the first one found.
    static GameObject Nth(string name, int n)
    {
        GameObject first = GameObject.Find(name);
        return first == null ? null : Nth(first.transform.root, name, ref n);
    }

    static GameObject Nth(Transform t, string name, ref int n)
    {
        if (!t.gameObject.activeSelf)
        {
            return null;
        }
        if (t.name == name && --n == 0)
        {
            return t.gameObject;
        }
        foreach (Transform child in t)
        {
            GameObject found = Nth(child, name, ref n);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // Presses on the object, moves the pointer dx, dy screen pixels in four frames, then releases.
    static void Drag(GameObject target, float dx, float dy)
    {
        Camera cam = Camera.main;
        Vector3 start = cam.WorldToScreenPoint(target.transform.position);
        Engine.Press(target);
        for (int i = 1; i <= 4; i++)
        {
            Engine.MoveTo(cam.ScreenToWorldPoint(start + new Vector3(dx, dy, 0) * i / 4));
        }
        Engine.Release();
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
