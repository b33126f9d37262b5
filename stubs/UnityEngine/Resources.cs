// Stand-in for the engine's Resources folder and prefabs. Resources.Load reads the game's
// Resources/ as copied beside the program: a .prefab file is an object tree in plain text (below),
// a .png a sprite (blank placeholder art), any other file a text asset.
//
// Prefab text: one line an object or a component; leading spaces give the depth.
//   name [rect] [off] [tag=T] [pos=x,y] [scale=x,y]     an object (rect: it has a RectTransform)
//   +Type field=value ...                                a component (short type name) of the object one level up
// A value is a number, x,y, text, or a path inside the prefab (an object or its component, by the
// field's type); lists are joined with ';'.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>Null for a missing path or an asset of another type.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            if (!loaded.TryGetValue(file, out var asset))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                switch (Path.GetExtension(file))
                {
                    case ".prefab":
                        asset = new GameObject(file);
                        break;
                    case ".png":
                        asset = new Sprite { name = name };
                        break;
                    default:
                        asset = new TextAsset { name = name, text = File.ReadAllText(file) };
                        break;
                }
                loaded[file] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = "capture" };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>A component type by its short name, from the game or the stand-ins.</summary>
        static Type TypeNamed(string name)
        {
            if (!types.TryGetValue(name, out var type))
                types[name] = type = AssemblyLoadContext.GetLoadContext(typeof(Prefab).Assembly).Assemblies
                    .Where(a => a.GetName().Name == "Game" || a.GetName().Name == "Stubs")
                    .SelectMany(a => a.GetTypes()).First(t => t.Name == name);
            return type;
        }

        /// <summary>Builds the tree, sets the fields, then wakes it as the engine does.</summary>
        internal static GameObject Build(string file)
        {
            var chain = new List<GameObject>();
            var fields = new List<(Component, string[])>();
            EngineLoop.building++;
            foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
            {
                int depth = line.Length - line.TrimStart().Length;
                string[] parts = line.Trim().Split(' ');
                if (parts[0].StartsWith("+"))
                {
                    fields.Add((chain[depth - 1].AddComponent(TypeNamed(parts[0].Substring(1))), parts.Skip(1).ToArray()));
                    continue;
                }
                var go = new GameObject(parts.Contains("rect")) { name = parts[0] };
                chain.RemoveRange(depth, chain.Count - depth);
                if (depth > 0)
                {
                    go.transform.SetParent(chain[depth - 1].transform);
                    go.transform.localPosition = Vector3.zero;
                }
                chain.Add(go);
                foreach (string opt in parts.Skip(1))
                {
                    string[] kv = opt.Split('=');
                    if (kv[0] == "off")
                        go.activeSelf = false;
                    else if (kv[0] == "tag")
                        go.tag = kv[1];
                    else if (kv[0] == "pos")
                        go.transform.localPosition = (Vector2)Value(typeof(Vector2), kv[1], go);
                    else if (kv[0] == "scale")
                    {
                        var scale = (Vector2)Value(typeof(Vector2), kv[1], go);
                        go.transform.localScale = new Vector3(scale.x, scale.y, 1);
                    }
                }
            }
            GameObject root = chain[0];
            root.name += "(Clone)";
            foreach (var (component, pairs) in fields)
                foreach (string pair in pairs)
                {
                    int eq = pair.IndexOf('=');
                    string key = pair.Substring(0, eq);
                    var type = component.GetType();
                    var field = type.GetField(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (field != null)
                        field.SetValue(component, Value(field.FieldType, pair.Substring(eq + 1), root));
                    else
                    {
                        var prop = type.GetProperty(key);
                        prop.SetValue(component, Value(prop.PropertyType, pair.Substring(eq + 1), root));
                    }
                }
            EngineLoop.building--;
            if (root.activeSelf)
                EngineLoop.Activation(root, true);
            return root;
        }

        static object Value(Type type, string text, GameObject root)
        {
            var inv = CultureInfo.InvariantCulture;
            if (type == typeof(string))
                return text;
            if (type == typeof(float))
                return float.Parse(text, inv);
            if (type == typeof(Vector2))
            {
                float[] xy = text.Split(',').Select(v => float.Parse(v, inv)).ToArray();
                return new Vector2(xy[0], xy[1]);
            }
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                object[] items = text.Split(';').Select(v => Value(element, v, root)).ToArray();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Length);
                    Array.Copy(items, array, items.Length);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                    list.Add(item);
                return list;
            }
            GameObject go = root.transform.Find(text).gameObject;
            return type == typeof(GameObject) ? go : go.GetComponent(type);
        }
    }
}
