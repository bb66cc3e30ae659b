// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members the scripts call, behaving as
// Unity does. Host, at the end, is the part the Unity player itself plays: its settings and starting a scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Object
    {
        internal DateTime? destroyAt;

        // Unity removes the object once t seconds have passed; from then on it counts as gone.
        public static void Destroy(Object obj, float t = 0) => obj?.destroyAt = DateTime.UtcNow.AddSeconds(t);
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new();
        internal List<Component> components = new();
        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && (destroyAt == null || DateTime.UtcNow < destroyAt) && (transform.parent?.gameObject.activeInHierarchy ?? true);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Only objects that are active in the hierarchy are found.
        public static GameObject Find(string name) => scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        // This object and its children, depth first, leaving out inactive objects and all below them.
        public T[] GetComponentsInChildren<T>() => !activeInHierarchy ? new T[0] :
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new();

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component { }

    public class Animator : Component
    {
        public string state { get; private set; }
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
    }

    public record struct Color32(byte r, byte g, byte b, byte a)
    {
        public static implicit operator Color32(Color c) => new(To255(c.r), To255(c.g), To255(c.b), To255(c.a));
        static byte To255(float channel) => (byte)Math.Round(Math.Clamp(channel, 0, 1) * 255);
    }

    public record struct Rect(float x, float y, float width, float height);
    public record struct Vector2(float x, float y);

    public class Texture2D : Object
    {
        Color32[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        // Row by row, the bottom row first.
        public void SetPixels32(Color32[] colors) => pixels = colors.ToArray();

        // Unity uploads the pixels to the GPU here; there is none, and EncodeToPNG reads them as they are.
        public void Apply() { }

        // A PNG holds the top row first.
        public byte[] EncodeToPNG()
        {
            var rgba = new byte[pixels.Length * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                var p = pixels[(height - 1 - i / width) * width + i % width];
                (rgba[4 * i], rgba[4 * i + 1], rgba[4 * i + 2], rgba[4 * i + 3]) = (p.r, p.g, p.b, p.a);
            }
            var png = new MemoryStream();
            new ImageWriter().WritePng(rgba, width, height, ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private init; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new() { texture = texture };
    }

    // Only a field's type in the scripts.
    public class WebCamTexture : Object { }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Application
    {
        public static string productName { get; internal set; }
        public static string version { get; internal set; }
        public static string persistentDataPath { get; internal set; }
        public static string dataPath { get; internal set; }
        public static bool isMobilePlatform { get; internal set; }

        // There is no browser here and nothing is sent: the URL is written out.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    // The Unity player's part: the player settings, the screen, and starting a scene laid out with
    // new GameObject(name), AddComponent<T>() and transform.SetParent(...).
    public static class Host
    {
        public static void NewScene(string productName, string version, string persistentDataPath, int screenWidth, int screenHeight)
        {
            GameObject.scene = new();
            Application.productName = productName;
            Application.version = version;
            Application.persistentDataPath = persistentDataPath;
            Application.dataPath = Path.Combine(Environment.CurrentDirectory, "Assets");
            Screen.width = screenWidth;
            Screen.height = screenHeight;
            Application.isMobilePlatform = false;
        }

        public static bool MobilePlatform { set => Application.isMobilePlatform = value; }

        // Awake on every active component, then Start on every active component, as Unity starts a scene.
        public static void StartScene()
        {
            var scripts = GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var message in new[] { "Awake", "Start" })
                foreach (var script in scripts.Where(s => s.gameObject.activeInHierarchy))
                    script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color;
        public int fontSize;
    }

    public class Image : MonoBehaviour
    {
        public Color color;
        public Sprite sprite;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}
