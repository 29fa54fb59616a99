// Stand-in for Unity's Resources folder loading and TextAsset. Files are read from Resources.rootPath
// (src/Resources): text files become TextAssets, any other file of the name a blank Sprite/AudioClip/Texture;
// GameObjects and other objects come from Resources.Register (stand-in only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string _text; byte[] _bytes;
        public TextAsset() { }
        public TextAsset(string text) { _text = text; }
        internal TextAsset(string name, byte[] bytes) { _name = name; _bytes = bytes; }
        public string text => _text ?? (_text = _bytes == null ? "" : Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF'));
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExt = { ".json", ".txt", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml", ".md" };
        static readonly string[] audioExt = { ".mp3", ".wav", ".ogg", ".aif", ".aiff" };
        static string root;

        /// <summary>Stand-in only: the folder Load reads (env UNITY_RESOURCES, else the first src/Resources found
        /// walking up from the current directory and from the application's base directory).</summary>
        public static string rootPath
        {
            get
            {
                if (root != null) return root;
                root = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
                if (string.IsNullOrEmpty(root))
                    foreach (var start in new[] { Directory.GetCurrentDirectory(), AppDomain.CurrentDomain.BaseDirectory })
                        for (var d = new DirectoryInfo(start); d != null && string.IsNullOrEmpty(root); d = d.Parent)
                            if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) root = Path.Combine(d.FullName, "src", "Resources");
                return root ?? (root = Path.Combine(Directory.GetCurrentDirectory(), "Resources"));
            }
            set { root = value; cache.Clear(); }
        }

        /// <summary>Stand-in only: an asset Load returns for this path (checked before files).</summary>
        public static void Register(string path, Object asset) => registered[Norm(path)] = asset;

        static string Norm(string p) => p.Replace('\\', '/').Trim('/');

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            path = Norm(path);
            if (registered.TryGetValue(path, out var r) && !Object.IsNull(r) && systemTypeInstance.IsInstanceOfType(r)) return r;
            string key = systemTypeInstance.FullName + "|" + path;
            if (cache.TryGetValue(key, out var c) && !Object.IsNull(c)) return c;
            string dir = Path.Combine(rootPath, Path.GetDirectoryName(path) ?? ""), file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            var files = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && Path.GetFileNameWithoutExtension(f) == file).OrderBy(f => f, StringComparer.Ordinal).ToList();
            if (files.Count == 0) files = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (var f in files)
            {
                var a = FromFile(f, systemTypeInstance);
                if (a != null) return cache[key] = a;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = Norm(path);
            var result = new List<T>();
            foreach (var kv in registered)
                if ((kv.Key.StartsWith(path + "/") || path == "") && kv.Value is T t && !Object.IsNull(t)) result.Add(t);
            string dir = Path.Combine(rootPath, path);
            if (Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal))
                    if (Load(path + "/" + Path.GetFileNameWithoutExtension(f), typeof(T)) is T a && !result.Contains(a)) result.Add(a);
            return result.ToArray();
        }

        static Object FromFile(string f, Type t)
        {
            string ext = Path.GetExtension(f).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(f);
            bool text = textExt.Contains(ext);
            // Loading as plain Object chooses the type by extension alone: .txt gives a TextAsset,
            // .wav an AudioClip, and any other extension a Texture2D, where Unity returns the
            // imported asset's own type.
            if (t == typeof(Object)) t = text ? typeof(TextAsset) : audioExt.Contains(ext) ? typeof(AudioClip) : typeof(Texture2D);
            Object a;
            if (t == typeof(TextAsset)) { if (!text) return null; a = new TextAsset(name, File.ReadAllBytes(f)); }
            else if (t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Texture2D) || t == typeof(Texture)) a = t == typeof(Texture) ? new Texture2D() : (Object)Activator.CreateInstance(t, true);
            else return null;
            // Assets other than text carry only the file's name: a Texture2D is 2×2 with default
            // pixels whatever the image, and Sprite and AudioClip hold nothing, whereas Unity
            // imports the file's content.
            a._name = name;
            return a;
        }
    }
}
