// Part of the Unity engine stand-in: what Unity's asset deserialization would give. Prefabs are
// blank placeholders: a small JSON file names the root's components (with any field values) and
// any children; serialized Component/GameObject fields of the game's scripts that are still null
// are filled with blank children carrying those components. Other asset kinds load in their
// plainest form (ScriptableObject fields from JSON, image and clip sizes from headers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;

namespace UnityStandIn
{
    public static class Placeholders
    {
        private static readonly Dictionary<(string, Type), UnityEngine.Object> s_cache = new Dictionary<(string, Type), UnityEngine.Object>();
        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        /// <summary>Loads an asset by its project path ("Assets/Res/..."); null when the file is missing.</summary>
        public static UnityEngine.Object Load(string assetPath, Type type)
        {
            if (string.IsNullOrEmpty(assetPath)) return null;
            var key = (assetPath, type);
            if (s_cache.TryGetValue(key, out var cached) && cached) return cached;
            string file = Path.Combine(Application.ProjectPath, assetPath);
            if (!File.Exists(file)) return null;
            UnityEngine.Object asset = LoadFile(file, type);
            if (asset != null)
            {
                asset.name = Path.GetFileNameWithoutExtension(file);
                s_cache[key] = asset;
            }
            return asset;
        }

        private static UnityEngine.Object LoadFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".prefab")
            {
                GameObject go = BuildAsset(JsonNode.Parse(File.ReadAllText(file)), Path.GetFileNameWithoutExtension(file));
                if (type == null || type == typeof(GameObject) || type == typeof(UnityEngine.Object)) return go;
                return go.GetComponent(type);
            }
            if (type != null && typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                (so as ISerializationCallbackReceiver)?.OnAfterDeserialize();
                return so;
            }
            if (type == typeof(UnityEngine.U2D.SpriteAtlas))
            {
                var atlas = new UnityEngine.U2D.SpriteAtlas();
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), atlas);
                var names = JsonNode.Parse(File.ReadAllText(file))?["spriteNames"]?.AsArray();
                if (names != null)
                {
                    foreach (var n in names)
                    {
                        var s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
                        s.name = (string)n;
                        atlas.sprites.Add(s);
                    }
                }
                return atlas;
            }
            if (type == typeof(Texture2D) || type == typeof(Sprite) || type == typeof(Texture))
            {
                var tex = new Texture2D(1, 1);
                tex.LoadImage(File.ReadAllBytes(file));
                if (type == typeof(Sprite)) return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                return tex;
            }
            if (type == typeof(AudioClip)) return AudioClip.FromMpeg(File.ReadAllBytes(file));
            if (type == typeof(TextAsset) || type == typeof(UnityEngine.Object)) return new TextAsset(File.ReadAllBytes(file));
            return null;
        }

        /// <summary>Resolves a component type by full name, or by short name among Unity's types.</summary>
        public static Type FindType(string name)
        {
            if (s_types.TryGetValue(name, out var t)) return t;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            t = assemblies.Select(a => a.GetType(name, false)).FirstOrDefault(x => x != null);
            if (t == null)
            {
                foreach (var ns in new[] { "UnityEngine.", "UnityEngine.UI.", "UnityEngine.EventSystems." })
                {
                    t = typeof(GameObject).Assembly.GetType(ns + name, false);
                    if (t != null) break;
                }
            }
            if (t == null)
            {
                t = assemblies.Where(a => !a.IsDynamic).SelectMany(a => SafeTypes(a)).FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            }
            s_types[name] = t;
            return t;
        }

        private static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(x => x != null);
            }
        }

        private static GameObject BuildAsset(JsonNode spec, string name)
        {
            bool was = Engine.LoadingAsset;
            Engine.LoadingAsset = true;
            try
            {
                var values = new List<(Component, JsonObject)>();
                GameObject go = Build(spec, name, null, values);
                foreach (var (comp, fields) in values) Apply(comp, fields, go);
                FillBlanks(go);
                return go;
            }
            finally
            {
                Engine.LoadingAsset = was;
            }
        }

        private static GameObject Build(JsonNode spec, string name, Transform parent, List<(Component, JsonObject)> values)
        {
            var go = new GameObject((string)spec?["name"] ?? name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (spec == null) return go;
            if (spec["active"] != null) go.m_activeSelf = (bool)spec["active"];
            if (spec["layer"] != null)
            {
                var l = spec["layer"];
                go.layer = l.GetValueKind() == System.Text.Json.JsonValueKind.String ? LayerMask.NameToLayer((string)l) : (int)l;
            }
            if (spec["tag"] != null) go.tag = (string)spec["tag"];
            var comps = spec["components"]?.AsArray();
            if (comps != null)
            {
                foreach (var c in comps)
                {
                    bool isName = c.GetValueKind() == System.Text.Json.JsonValueKind.String;
                    string typeName = isName ? (string)c : (string)c["type"];
                    Type type = FindType(typeName);
                    if (type == null)
                    {
                        Debug.LogError("Placeholder component type not found: " + typeName);
                        continue;
                    }
                    Component comp = go.GetComponent(type) ?? go.AddComponent(type);
                    if (!isName && comp != null)
                    {
                        var fields = c.AsObject().DeepClone().AsObject();
                        fields.Remove("type");
                        values.Add((comp, fields));
                    }
                }
            }
            var pos = spec["position"]?.AsArray();
            if (pos != null) go.transform.localPosition = new Vector3((float)pos[0], (float)pos[1], pos.Count > 2 ? (float)pos[2] : 0f);
            var children = spec["children"]?.AsArray();
            if (children != null)
            {
                foreach (var child in children) Build(child, "GameObject", go.transform, values);
            }
            return go;
        }

        /// <summary>Sets a component's serialized fields: a string for an Object-typed field is a
        /// reference, "@path" to an object under the prefab's root and "Assets/..." to an asset;
        /// other values are read as JsonUtility reads them.</summary>
        private static void Apply(Component comp, JsonObject fields, GameObject root)
        {
            var plain = new JsonObject();
            foreach (var pair in fields)
            {
                FieldInfo f = Engine.SerializedFields(comp.GetType(), true).FirstOrDefault(x => x.Name == pair.Key);
                bool isRef = f != null && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)
                    && pair.Value != null && pair.Value.GetValueKind() == System.Text.Json.JsonValueKind.String;
                if (!isRef)
                {
                    plain[pair.Key] = pair.Value?.DeepClone();
                    continue;
                }
                string reference = (string)pair.Value;
                if (reference.StartsWith("@"))
                {
                    Transform t = reference.Length == 1 ? root.transform : root.transform.Find(reference.Substring(1));
                    if (t == null) throw new ArgumentException("Placeholder reference not found: " + reference);
                    f.SetValue(comp, f.FieldType == typeof(GameObject) ? (object)t.gameObject : (t.GetComponent(f.FieldType) ?? t.gameObject.AddComponent(f.FieldType)));
                }
                else
                {
                    f.SetValue(comp, Load(reference, f.FieldType));
                }
            }
            JsonUtility.FromJsonOverwrite(plain.ToJsonString(), comp);
        }

        /// <summary>Fills the still-null serialized Component and GameObject fields of the game's
        /// scripts under root. A field typed as its own component's type points at that
        /// component. Otherwise the field's name, less a trailing "_" and its type's name, is
        /// matched against the paths under the component written in lower case with "_" for "/"
        /// (so "playerinfo_list_id_inputfield_inputfield" finds "PlayerInfo/List/ID/InputField",
        /// and "image" the component's own object); an abstract type takes a matching component
        /// already in the hierarchy; otherwise a blank child with that name is made, carrying the
        /// component.</summary>
        public static void FillBlanks(GameObject root)
        {
            foreach (var c in root.GetComponentsInChildren<Component>(true))
            {
                Fill(c, root, 0, new List<Type>());
            }
        }

        private static string Key(FieldInfo f)
        {
            string key = f.Name.ToLowerInvariant();
            string suffix = f.FieldType.Name.ToLowerInvariant();
            if (key == suffix) return "";
            if (key.EndsWith("_" + suffix)) key = key.Substring(0, key.Length - suffix.Length - 1);
            return key;
        }

        /// <summary>The deepest object under from whose lower-case path (with "_" for "/") is
        /// the key or a prefix of it, and what is left of the key below it.</summary>
        private static Transform FindByKey(Transform from, string key, out string rest)
        {
            rest = key;
            foreach (Transform child in from)
            {
                string name = child.name.ToLowerInvariant().Replace(' ', '_');
                if (key == name)
                {
                    rest = "";
                    return child;
                }
                if (key.StartsWith(name + "_"))
                {
                    Transform found = FindByKey(child, key.Substring(name.Length + 1), out string below);
                    rest = below;
                    return found;
                }
            }
            return from;
        }

        private static void Fill(Component c, GameObject root, int depth, List<Type> chain)
        {
            if (c == null || Engine.IsEngineType(c.GetType()) || depth > 3) return;
            chain.Add(c.GetType());
            foreach (var f in Engine.SerializedFields(c.GetType(), false))
            {
                Type ft = f.FieldType;
                bool isGo = ft == typeof(GameObject);
                if (!isGo && !typeof(Component).IsAssignableFrom(ft)) continue;
                var current = f.GetValue(c) as UnityEngine.Object;
                if (current) continue;
                if (!isGo && ft.IsAssignableFrom(c.GetType()))
                {
                    f.SetValue(c, c);
                    continue;
                }
                string key = Key(f);
                string rest = "";
                Transform under = key.Length == 0 ? c.transform : FindByKey(c.transform, key, out rest);
                Transform named = rest.Length == 0 ? under : c.transform.Find(f.Name);
                if (named != null)
                {
                    if (isGo)
                    {
                        f.SetValue(c, named.gameObject);
                        continue;
                    }
                    Component found = named.GetComponent(ft);
                    if (found == null && !ft.IsAbstract)
                    {
                        found = named.gameObject.AddComponent(ft);
                        if (found != null && !(found is Transform)) Fill(found, root, depth + 1, new List<Type>(chain));
                    }
                    f.SetValue(c, found);
                    continue;
                }
                if (!isGo && (ft.IsAbstract || chain.Contains(ft)))
                {
                    var existing = root.GetComponentsInChildren<Component>(true).FirstOrDefault(x => ft.IsInstanceOfType(x));
                    if (existing != null) f.SetValue(c, existing);
                    continue;
                }
                var child = new GameObject(rest.Length > 0 ? rest : f.Name);
                child.transform.SetParent(under ?? c.transform, false);
                if (isGo)
                {
                    f.SetValue(c, child);
                    continue;
                }
                if (c.transform is RectTransform || Engine.RequiresRect(ft)) child.AddComponent<RectTransform>();
                Component made = typeof(Transform).IsAssignableFrom(ft) ? child.transform : child.AddComponent(ft);
                f.SetValue(c, made);
                if (made != null && !(made is Transform)) Fill(made, root, depth + 1, new List<Type>(chain));
            }
        }
    }
}

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;
        public TextAsset(byte[] bytes) { m_bytes = bytes; }
        public TextAsset(string text) { m_bytes = System.Text.Encoding.UTF8.GetBytes(text); }
        public byte[] bytes => m_bytes;
        public string text => System.Text.Encoding.UTF8.GetString(m_bytes);
    }
}
