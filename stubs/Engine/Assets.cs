// Stand-in for Unity's assets: Resources.Load from the Resources folder, TextAsset,
// ScriptableObject, prefabs kept as JSON, and Object.Instantiate's copy of a hierarchy.
//
// A .prefab is {"name", "active" (default true), "components": {"Type": {field: value}}, "children": [...]};
// every object in it has a RectTransform, and a field that holds a UnityEngine.Object names another
// object of the same prefab. A .asset is {"type": "ScriptableObjectClass", field: value, ...}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class ScriptableObject : Object
    {
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void Clear() { cache.Clear(); }

        /// <summary>Reads Resources/path.* : .prefab, .asset, .wav, else text. Null when there is none.</summary>
        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object cached)) return cached;
            string full = Path.Combine(EngineLoop.ResourcesPath, path);
            string dir = Path.GetDirectoryName(full);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".prefab":
                    asset = Prefabs.Load(JObject.Parse(File.ReadAllText(file)));
                    break;
                case ".asset":
                    var json = JObject.Parse(File.ReadAllText(file));
                    asset = (Object)Activator.CreateInstance(Prefabs.FindType((string)json["type"]), true);
                    Prefabs.Populate(asset, json, null);
                    break;
                case ".wav":
                    // Only the clip's length in seconds is set here, the data chunk's size over
                    // the byte rate; Unity's AudioClip also carries samples, channels and
                    // frequency.
                    asset = new AudioClip { length = WavLength(File.ReadAllBytes(file)) };
                    break;
                // Any other extension, images included, becomes a TextAsset of the file's text
                // here, where Unity would give an image as a Texture2D.
                default:
                    asset = new TextAsset(File.ReadAllText(file));
                    break;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            return cache[path] = asset;
        }

        static float WavLength(byte[] wav)
        {
            int byteRate = BitConverter.ToInt32(wav, 28);
            for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
            {
                if (wav[i] == 'd' && wav[i + 1] == 'a' && wav[i + 2] == 't' && wav[i + 3] == 'a') return BitConverter.ToInt32(wav, i + 4) / (float)byteRate;
            }
            return 0;
        }
    }

    static class Prefabs
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.Name == name && typeof(Object).IsAssignableFrom(t));
                if (type == null) throw new ArgumentException("No component or asset type " + name);
                types[name] = type;
            }
            return type;
        }

        internal static GameObject Load(JObject json)
        {
            var named = new Dictionary<string, GameObject>();
            var references = new List<Action>();
            var root = Build(json, null, named, references);
            foreach (var resolve in references) resolve();
            return root;
        }

        static GameObject Build(JObject json, Transform parent, Dictionary<string, GameObject> named, List<Action> references)
        {
            var go = new GameObject((string)json["name"], true, true);
            named.TryAdd(go.name, go);
            go.SetActive((bool?)json["active"] ?? true);
            if (parent != null) go.transform.SetParent(parent, false);
            if (json["components"] is JObject components)
            {
                foreach (var entry in components.Properties())
                {
                    Type type = FindType(entry.Name);
                    Component c = go.components.FirstOrDefault(x => x.GetType() == type) ?? go.AddComponent(type);
                    references.Add(Populate(c, (JObject)entry.Value, named));
                }
            }
            if (json["children"] is JArray children)
            {
                foreach (JObject child in children) Build(child, go.transform, named, references);
            }
            return go;
        }

        /// <summary>Sets fields (serialized ones) or properties from JSON; object references are resolved by the returned action.</summary>
        internal static Action Populate(Object target, JObject json, Dictionary<string, GameObject> named)
        {
            Action resolve = () => { };
            foreach (var p in json.Properties())
            {
                if (p.Name == "type") continue;
                FieldInfo field = SerializedFields(target.GetType()).FirstOrDefault(f => f.Name == p.Name);
                PropertyInfo property = field == null ? target.GetType().GetProperty(p.Name) : null;
                if (field == null && property == null) throw new ArgumentException(target.GetType().Name + " has no field " + p.Name);
                Type type = field != null ? field.FieldType : property.PropertyType;
                Action<object> set = value => { if (field != null) field.SetValue(target, value); else property.SetValue(target, value); };
                if (typeof(Object).IsAssignableFrom(type))
                {
                    string other = (string)p.Value;
                    resolve += () => set(Reference(named[other], type));
                }
                else
                {
                    set(p.Value.ToObject(type));
                }
            }
            return resolve;
        }

        static Object Reference(GameObject go, Type type)
        {
            return type == typeof(GameObject) ? go : go.components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>Fields Unity would serialize: public ones and [SerializeField] ones, down to Object.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(Object) && t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic ? !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly : f.IsDefined(typeof(SerializeField));
                    if (serialized && Copyable(f.FieldType)) yield return f;
                }
            }
        }

        static bool Copyable(Type t)
        {
            // Any array and any List counts as copyable here whatever its element type, while
            // Unity skips multidimensional arrays and lists of lists.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray) return true;
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        /// <summary>
        /// Object.Instantiate: a deep copy of the hierarchy named "X(Clone)". Serialized fields are
        /// copied, and references into the copied hierarchy point at the copies.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copies = new List<GameObject>();
            GameObject root = Copy(original, null, map, copies);
            root.name = original.name + "(Clone)";
            foreach (var pair in map)
            {
                if (!(pair.Key is Component source)) continue;
                foreach (var f in SerializedFields(source.GetType()))
                {
                    f.SetValue(pair.Value, Remap(f.GetValue(source), map));
                }
            }
            root.transform.SetParent(parent, false);
            foreach (var go in copies) go.isAsset = false;
            if (parent == null) EngineLoop.roots.Add(root);
            foreach (var go in copies)
            {
                if (go.activeInHierarchy) go.Activated(true);
            }
            return root;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> copies)
        {
            var go = new GameObject(source.name, source.transform is RectTransform, true);
            go.SetActive(source.activeSelf);
            copies.Add(go);
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children) Copy(child.gameObject, go.transform, map, copies);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj) return map.TryGetValue(obj, out Object copy) ? copy : obj;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Values that are not Objects come back unchanged, so instances of [Serializable]
            // classes, in fields or inside copied arrays and lists, are shared between original
            // and clone here, whereas Unity's Instantiate gives the clone its own copies.
            return value;
        }
    }
}
