// Stand-in for UnityEngine.Resources, TextAsset and AssetBundle: text assets are files under
// <program folder>/Resources; art is not here, so pictures and sounds load as blank objects and a
// prefab without a file loads as a placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset()
        {
            m_Bytes = new byte[0];
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static partial class Resources
    {
        static readonly string[] textExtensions = { ".json", ".txt", ".bytes" };
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly List<KeyValuePair<string, Action<GameObject>>> described = new List<KeyValuePair<string, Action<GameObject>>>();

        // There are no prefab files: the host says what the prefabs under a folder hold that the
        // code relies on, and each one is made so as it is first loaded.
        public static void DescribePrefabs(string folder, Action<GameObject> fill)
        {
            described.Add(new KeyValuePair<string, Action<GameObject>>(folder, fill));
        }

        static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        static string FindFile(string path)
        {
            string basePath = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
            foreach (string ext in textExtensions)
            {
                if (File.Exists(basePath + ext))
                {
                    return basePath + ext;
                }
            }
            return null;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            lock (loaded)
            {
                if (loaded.TryGetValue(key, out asset) && asset != null)
                {
                    return asset;
                }
            }
            string file = FindFile(path);
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                asset = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
            }
            else if (file == null)
            {
                // Unity returns null for a path with no asset; here a missing path gives a
                // placeholder GameObject or a blank texture, sprite or clip, and a bare Load(path)
                // is treated as a GameObject request.
                asset = Blank(systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance, Path.GetFileName(path));
                foreach (KeyValuePair<string, Action<GameObject>> prefab in described)
                {
                    if (asset is GameObject && path.StartsWith(prefab.Key, StringComparison.Ordinal))
                    {
                        prefab.Value((GameObject)asset);
                    }
                }
            }
            if (asset != null)
            {
                lock (loaded)
                {
                    loaded[key] = asset;
                }
            }
            return asset;
        }

        // What a missing art asset loads as: a placeholder prefab, or a blank picture or sound.
        internal static Object Blank(Type type, string name)
        {
            Object asset = null;
            if (type == typeof(GameObject))
            {
                asset = GameObject.CreatePlaceholderAsset(name);
            }
            else if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                asset = new Texture2D(0, 0);
            }
            else if (type == typeof(Sprite))
            {
                asset = new Sprite { texture = new Texture2D(0, 0) };
            }
            else if (type == typeof(AudioClip))
            {
                asset = new AudioClip();
            }
            if (asset != null)
            {
                asset.name = name;
            }
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> result = new List<T>();
            string dir = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
            // Only text files lying directly in the folder are returned, and only when T can hold
            // a TextAsset; any other request gives an empty array.
            if (Directory.Exists(dir) && typeof(T).IsAssignableFrom(typeof(TextAsset)))
            {
                List<string> files = new List<string>(Directory.GetFiles(dir));
                files.Sort(StringComparer.Ordinal);
                foreach (string file in files)
                {
                    if (Array.IndexOf(textExtensions, Path.GetExtension(file)) >= 0)
                    {
                        result.Add((T)(Object)new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file)));
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Does nothing and returns nothing, where Unity returns an AsyncOperation that unloads
        /// unreferenced assets.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public partial class AssetBundle : Object
    {
        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(GameObject));
        }

        public Object LoadAsset(string name, Type type)
        {
            // Unity returns null for a name the bundle does not hold; this stub always makes a
            // blank asset of the type, or gives null for types Blank does not know.
            return Resources.Blank(type, name);
        }

        // Its art is not here either: a blank bundle holds one blank asset, e.g. a frame
        // animation's bundle one blank frame.
        public T[] LoadAllAssets<T>() where T : Object
        {
            T asset = Resources.Blank(typeof(T), name) as T;
            return asset == null ? new T[0] : new T[] { asset };
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
