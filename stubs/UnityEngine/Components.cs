// Plain stand-in of the Unity engine: sprites, sound, camera, input, saved preferences, the log and
// the device. Nothing is drawn or heard; sounds, links, buzzes and quitting leave a line in the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // A blank placeholder for the art: a name and a size in world units at scale 1.
    public class Sprite : Object
    {
        public Vector2 size = new Vector2(1, 1);
        public Sprite(string name = "sprite") { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name = "clip") { this.name = name; }
    }

    public class Renderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
        public Bounds bounds
        {
            get
            {
                Vector2 s = sprite ? sprite.size : new Vector2(1, 1);
                Vector3 l = transform.lossyScale;
                return new Bounds { size = new Vector3(Mathf.Abs(s.x * l.x), Mathf.Abs(s.y * l.y), 0) };
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volume = 1f) => Debug.Log($"[sound] {(clip ? clip.name : "none")} at {volume}");
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 108f;

        public static Camera main =>
            Engine.objects.Where(o => o.Live && o.activeInHierarchy && o.tag == "MainCamera")
                .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        // Orthographic: the screen's pixels span the camera's view around its position.
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x / Screen.width * 2 - 1) * HalfWidth,
            transform.position.y + (p.y / Screen.height * 2 - 1) * orthographicSize,
            transform.position.z + p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            ((p.x - transform.position.x) / HalfWidth + 1) / 2 * Screen.width,
            ((p.y - transform.position.y) / orthographicSize + 1) / 2 * Screen.height,
            p.z - transform.position.z);
    }

    public static class Input
    {
        internal static bool tap;
        internal static KeyCode key;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && tap;
        public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && key == k;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log.WriteLine(message);
        public static void LogError(object message)
        {
            Engine.Errors++;
            Engine.Log.WriteLine("ERROR: " + message);
        }
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static void Quit()
        {
            Debug.Log("[application] quit");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
        public static void OpenURL(string url) => Debug.Log("[application] open " + url);
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("[device] vibrate");
    }

    // Saved values live in a text file, one "key<TAB>i|s<TAB>value" a line, so a later start
    // continues the same save.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;
        static bool dirty;

        public static void Open(string file)
        {
            path = file;
            values.Clear();
            dirty = false;
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] f = line.Split('\t');
                if (f.Length == 3) values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[2];
            }
        }

        public static void Save()
        {
            if (!dirty || path == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, values.Select(kv => $"{kv.Key}\t{(kv.Value is int ? "i" : "s")}\t{kv.Value}"));
            dirty = false;
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; dirty = true; }
        public static void SetString(string key, string value) { values[key] = value; dirty = true; }
    }
}
