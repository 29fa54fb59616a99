// Stand-in for Unity's rendering, audio, animation and platform classes: Material (stores its colours),
// Renderer, TextMesh, Animator, ParticleSystem, AudioSource/AudioClip, Sprite/Texture/Texture2D, and the
// plain Application, Screen, QualitySettings, GUIUtility, AndroidJavaClass/Object. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source) { _name = source._name; colors = new Dictionary<string, Color>(source.colors); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        [NonSerialized] bool own;
        /// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!own) { shared = IsNull(shared) ? new Material { name = "Default-Material" } : new Material(shared) { name = shared.name + " (Instance)" }; own = true; }
                return shared;
            }
            set { shared = value; own = true; }
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    /// <summary>Stand-in only: an event of the clip an Animator plays (Unity keeps it in the clip asset).</summary>
    public class AnimationEvent { public float time; public string functionName; }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed { get; set; } = 1f;
        public void SetBool(string name, bool value) => bools[name] = value;

        // Stand-in only: the looping clip that plays while the bool `clipBool` is on, and its events, which call
        // the named method on the object's scripts as Unity's animation events do (the start declares them).
        public string clipBool;
        public float clipLength = 1f;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        float clipTime;
        static readonly List<Animator> playing = new List<Animator>();

        public Animator() { if (playing.Count == 0) EngineLoop.tick += Play; playing.Add(this); }

        static void Play()
        {
            foreach (var a in playing.ToArray())
            {
                if (a.destroyed) { playing.Remove(a); continue; }
                if (a.clipBool == null || ReferenceEquals(a.go, null) || a.go.prefab || !a.isActiveAndEnabled) continue;
                if (!a.bools.TryGetValue(a.clipBool, out bool on) || !on) { a.clipTime = 0; continue; }
                float from = a.clipTime, to = from + Time.deltaTime * a.speed;
                a.clipTime = to % a.clipLength;
                foreach (var e in a.events)
                    for (float t = e.time + Mathf.Floor(from / a.clipLength) * a.clipLength; t <= to; t += a.clipLength)
                        if (t > from)
                            foreach (var c in a.go.comps.ToArray())
                                if (c is MonoBehaviour m && !m.destroyed) EngineLoop.Call(m, e.functionName);
            }
        }
    }

    public class ParticleSystem : Component
    {
        Color start = Color.white;
        public MainModule main => new MainModule(this);
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get => new MinMaxGradient(ps.start); set => ps.start = value.color; }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, because no clip ever ends here; in Unity it turns false
        /// when a clip that does not loop finishes.
        /// </summary>
        public void Play() => isPlaying = !IsNull(clip);
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    public class Texture : Object
    {
        internal int w = 2, h = 2;
        public int width => w;
        public int height => h;
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
        internal Texture2D() : this(2, 2, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            w = Math.Max(1, width); h = Math.Max(1, height); format = textureFormat;
            pixels = new Color[w * h];
        }
        /// <summary>There is no screen: the read area becomes black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (x + destX < w && y + destY < h) pixels[(y + destY) * w + x + destX] = new Color(0, 0, 0, 1);
        }
        public void Apply() { }
        /// <summary>
        /// Always an empty array, where Unity returns the texture encoded as PNG bytes.
        /// </summary>
        public byte[] EncodeToPNG() => new byte[0];
        /// <summary>
        /// miplevel is ignored and the full-size pixels are always returned, where Unity returns
        /// the pixels of the requested mip level.
        /// </summary>
        public Color[] GetPixels(int miplevel = 0) => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors, int miplevel = 0) { if (colors.Length == pixels.Length) pixels = (Color[])colors.Clone(); }
        public Color GetPixelBilinear(float u, float v)
        {
            // No filtering: the pixel under (u, v) is returned, clamped to the edges, where Unity
            // interpolates the four nearest pixels; for example, u = 0.6 on a 2-wide texture gives
            // column 1.
            int x = Mathf.Clamp((int)(u * w), 0, w - 1), y = Mathf.Clamp((int)(v * h), 0, h - 1);
            return pixels[y * w + x];
        }
    }


    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Application
    {
        static string data, persistent;
        /// <summary>Settable (stand-in only); default WindowsPlayer.</summary>
        public static RuntimePlatform platform { get; } = RuntimePlatform.WindowsPlayer;
        /// <summary>
        /// Settable here; in Unity internetReachability is read-only and reports the device's
        /// actual network.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>Settable (stand-in only); default env GAME_SAVE_DIR, else &lt;current dir&gt;/save, created on demand.</summary>
        public static string dataPath { get => Dir(ref data); set => data = value; }
        public static string persistentDataPath { get => Dir(ref persistent); set => persistent = value; }
        /// <summary>Stand-in only: set by Quit.</summary>
        public static bool quitRequested { get; set; }

        static string Dir(ref string p)
        {
            if (p == null)
            {
                p = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "save");
            }
            Directory.CreateDirectory(p);
            return p;
        }

        /// <summary>
        /// Only logs the URL, where Unity opens it in the browser or the app that handles it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        /// <summary>Sends OnApplicationQuit to the active components and sets quitRequested.</summary>
        public static void Quit()
        {
            if (quitRequested) return;
            quitRequested = true;
            EngineLoop.Broadcast("OnApplicationQuit");
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, with a fixed 1920×1080 default; Unity's Screen.width and height are
        /// read-only and give the window's actual size.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.AutoRotation;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Empty body: the level is never applied, where Unity switches to the quality level given
        /// by index.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// A plain static string here, while Unity reads and writes the system clipboard.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    /// <summary>No Java VM here: every call is logged and answers the type's default.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Debug.Log("AndroidJava new " + className); }
        public void Call(string methodName, params object[] args) => Debug.Log("AndroidJava " + className + "." + methodName);
        public T Call<T>(string methodName, params object[] args) { Debug.Log("AndroidJava " + className + "." + methodName); return default; }
        public void CallStatic(string methodName, params object[] args) => Debug.Log("AndroidJava " + className + "." + methodName);
        public T CallStatic<T>(string methodName, params object[] args) { Debug.Log("AndroidJava " + className + "." + methodName); return default; }
        public T GetStatic<T>(string fieldName) { Debug.Log("AndroidJava " + className + "." + fieldName); return default; }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
