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

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).FullName + ":" + path;
            if (cache.TryGetValue(key, out Object hit) && hit) return (T)hit;
            Object result = Make(path, typeof(T));
            if (result != null) cache[key] = result;
            return (T)result;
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
            if (type == typeof(GameObject))
            {
                // A blank placeholder prefab: a template outside the scene.
                var go = new GameObject(name, true) { blank = true };
                if (PrefabBuilders.TryGetValue(path, out Action<GameObject> build)) build(go);
                return go;
            }
            if (type == typeof(Sprite)) return Sprite.Blank(name);
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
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
            return names.Select(n => Load<T>(path + "/" + n)).Where(o => o != null).ToArray();
        }
    }
}
