// Stand-in for UnityEngine's TextAsset, Resources (files under Resources/ beside the program, blank
// placeholder sprites and clips, host-registered prefabs), PlayerPrefs (kept in a file under
// Application.persistentDataPath) and ScreenCapture (writes a blank PNG at the end of the frame).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // Placeholders already handed out, by type and path.
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            Type type = typeof(T);
            if (type == typeof(TextAsset))
            {
                return LoadText(path) as T;
            }
            if (type == typeof(GameObject))
            {
                return Engine.FindPrefab(path) as T;
            }
            if (type != typeof(Sprite) && type != typeof(AudioClip))
            {
                return null;
            }
            string key = type.Name + ":" + path;
            if (!placeholders.TryGetValue(key, out Object asset))
            {
                if (type == typeof(Sprite))
                {
                    var texture = new Texture2D(100, 100);
                    asset = Sprite.Create(texture, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
                }
                else
                {
                    asset = new AudioClip();
                }
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                placeholders[key] = asset;
            }
            return (T)asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is held that could be unloaded; the operation is done at once.
            return new AsyncOperation { isDone = true };
        }

        internal static void ResetState()
        {
            placeholders.Clear();
        }

        // Resources/PATH.txt, else Resources/PATH with any other extension; null when there is none.
        static TextAsset LoadText(string path)
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Path.Combine(root, path + ".txt");
            if (!File.Exists(file))
            {
                string dir = Path.GetDirectoryName(Path.Combine(root, path));
                string[] found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
                if (found.Length == 0)
                {
                    return null;
                }
                Array.Sort(found, StringComparer.Ordinal);
                file = found[0];
            }
            return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public static class PlayerPrefs
    {
        // Ints and strings by key; null until read from the file.
        static Dictionary<string, object> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static bool HasKey(string key)
        {
            return Values().ContainsKey(key);
        }

        // clear: delete every key and the file; else drop the cache so the file is read again.
        internal static void ResetState(bool clear)
        {
            values = null;
            if (clear && File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        static void Set(string key, object value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        // The file is a JSON object: numbers are ints, strings are strings.
        static Dictionary<string, object> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    var saved = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath));
                    foreach (var pair in saved)
                    {
                        values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : (object)pair.Value.GetString();
                    }
                }
            }
            return values;
        }
    }

    public static class ScreenCapture
    {
        // A 1x1 transparent RGBA PNG.
        static readonly byte[] BlankPng =
        {
            0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
            0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4,
            0x89, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0x60, 0x00, 0x02, 0x00,
            0x00, 0x05, 0x00, 0x01, 0x7A, 0x5E, 0xAB, 0x3F, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44,
            0xAE, 0x42, 0x60, 0x82
        };

        static readonly List<string> pending = new List<string>();

        // A relative name is saved under Application.persistentDataPath, as on a device, once the
        // frame ends.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            pending.Add(Path.Combine(Application.persistentDataPath, filename));
        }

        // The end of the frame in which the captures were asked for: the engine calls it before
        // the next frame.
        internal static void EndOfFrame()
        {
            foreach (string path in pending)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, BlankPng);
                Debug.Log("ScreenCapture saved " + path);
            }
            ResetState();
        }

        internal static void ResetState()
        {
            pending.Clear();
        }
    }
}
