// Stand-in for UnityEngine.Resources: config tables are JSON files under the Resources folder, art and prefabs are blank placeholders (the Unity engine is not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Resources
    {
        // The Resources folder beside the program (Game.csproj copies src/Resources there).
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        // What a prefab holds that its code does not look up itself (inspector references), set by the host per prefab path.
        public static readonly Dictionary<string, Action<GameObject>> PrefabBuilders = new Dictionary<string, Action<GameObject>>();

        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path) => Load(path, typeof(GameObject));

        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out Object hit) && hit) return hit;
            Object result = Make(path, type);
            if (result != null) cache[key] = result;
            return result;
        }

        static Object Make(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = Path.Combine(Root, path + ".json");
                if (!File.Exists(file)) return null;
                var so = (Object)JsonConvert.DeserializeObject(File.ReadAllText(file), type);
                so.name = name;
                return so;
            }
            if (type == typeof(TextAsset))
            {
                string file = FindFile(path);
                return file == null ? null : new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // A blank placeholder prefab: a template outside the scene.
                var go = new GameObject(name, true) { blank = true };
                if (PrefabBuilders.TryGetValue(path, out Action<GameObject> build)) build(go);
                return type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
            }
            if (type == typeof(Sprite)) return Sprite.Blank(name);
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(100, 100) { name = name };
            if (type.IsAbstract) return null;
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }

        static string FindFile(string path)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".meta"));
        }

        // The sprites whose image files lie in the folder, else a few blank ones.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            var names = Directory.Exists(dir)
                ? Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).Select(Path.GetFileNameWithoutExtension).Distinct().ToList()
                : new List<string>();
            if (names.Count == 0)
                for (int i = 0; i < 3; i++) names.Add(Path.GetFileName(path) + "_" + i);
            return names.Select(n => (T)Load(path + "/" + n, typeof(T))).Where(o => o != null).ToArray();
        }

        internal static void ClearCache() => cache.Clear();
    }
}
