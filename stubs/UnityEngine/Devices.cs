// Stand-in for Unity's device, asset and rendering classes: Screen, Camera, Application,
// PlayerPrefs (kept in a file in persistentDataPath), Debug, audio, sprites, text meshes,
// particles, textures and Resources. Nothing is drawn: play/ prints the scene as text.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        private static string dataPath;

        // The user's local data folder; a test may point it elsewhere.
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-player");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // Unity's persistentDataPath is read-only and leaves the folder alone; here it can be
            // set, and each read creates the folder if it is missing.
            set { dataPath = value; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, string>();
                    if (File.Exists(loadedFrom))
                        foreach (var line in File.ReadAllLines(loadedFrom))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            // Every set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save is called or the application quits.
            File.WriteAllLines(loadedFrom, lines);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            // Line breaks become spaces so that each entry stays on one line of the file; Unity
            // stores the string unchanged.
            Set(key, value.Replace("\n", " "));
        }

    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        // The scene registers what Unity would find under a Resources folder; prefabs never wake.
        public static void Register(string path, GameObject prefab)
        {
            Player.MarkPrefab(prefab);
            prefabs[path] = prefab;
        }

        public static Object Load(string path)
        {
            return prefabs.TryGetValue(path, out Object o) ? o : null;
        }

        /// <summary>
        /// Does nothing here and returns nothing, unlike Unity, where it unloads unreferenced
        /// assets and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (var c in Object.FindObjectsOfType<Camera>())
                    if (c.tag == "MainCamera" && c.enabled) return c;
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;

        public void Play()
        {
            Report(clip, volume);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            Report(clip, volume * volumeScale);
        }

        private void Report(AudioClip played, float level)
        {
            if (level <= 0) return;
            Console.WriteLine("sound: " + (played != null ? played.name : name) + " at " + level.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
    }

    /// <summary>A named blank placeholder with a size in units.</summary>
    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Texture2D texture { get; private set; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            // The pivot is ignored, so bounds are always centred on zero, whereas Unity places a
            // sprite's bounds by its pivot.
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Color color = Color.white;
        public int sortingOrder;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        public override Bounds bounds
        {
            get
            {
                Vector3 size = sprite == null ? Vector3.zero : sprite.bounds.size;
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0));
            }
        }
    }

    public class LineRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
