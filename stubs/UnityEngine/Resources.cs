// Stand-in for the Unity engine's Resources and asset types: loads from the Resources folder beside the program
// text (.txt) as TextAsset, .png as Sprite, .wav as AudioClip (length from its header), views (.prefab) and assets (.asset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// Text loads only from .txt, while Unity also makes TextAssets of .json, .bytes, .xml,
        /// .csv and others.
        /// </summary>
        static readonly string[] extensions = { ".prefab", ".asset", ".png", ".wav", ".txt" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            string full = Path.Combine(Root, path);
            foreach (string ext in extensions)
            {
                if (!File.Exists(full + ext)) continue;
                Object asset = Cast(LoadFile(full + ext), type);
                if (asset != null) return asset;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path.TrimEnd('/'));
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Where(f => extensions.Contains(Path.GetExtension(f))).Select(f => Cast(LoadFile(f), typeof(T)) as T).Where(a => a != null).ToArray();
        }

        static Object Cast(Object asset, Type type)
        {
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        static Object LoadFile(string file)
        {
            if (cache.TryGetValue(file, out Object cached)) return cached;
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".prefab": asset = ViewLoader.LoadView(file, name); break;
                case ".asset": asset = ViewLoader.LoadAsset(file, name); break;
                // The Sprite is empty, with no texture or size, unlike a Unity sprite.
                case ".png": asset = new Sprite(); break;
                case ".wav": asset = new AudioClip { length = WavLength(file) }; break;
                default: asset = new TextAsset(File.ReadAllText(file)); break;
            }
            asset.name = name;
            return cache[file] = asset;
        }

        static float WavLength(string file)
        {
            using (var reader = new BinaryReader(File.OpenRead(file)))
            {
                reader.ReadBytes(12);
                int byteRate = 0;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string id = new string(reader.ReadChars(4));
                    int size = reader.ReadInt32();
                    if (id == "fmt ") { reader.ReadBytes(8); byteRate = reader.ReadInt32(); reader.ReadBytes(size - 12); }
                    else if (id == "data") return byteRate > 0 ? (float)size / byteRate : 0f;
                    else reader.ReadBytes(size);
                }
                return 0f;
            }
        }
    }

    public class ScriptableObject : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }
}
