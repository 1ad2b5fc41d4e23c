// Stand-in for the Unity engine's prefab, asset and scene deserialization. A view (.prefab) is plain JSON for a
// GameObject tree: {"name","layer","tag","active","pos","rot" (degrees),"components":[{"type":T, field: value}],"children":[..]};
// a child {"view":path,"set":{"childPath:Type":{field: value}}} is an instance of another view with overrides.
// Values: numbers, strings, bools, enums by name, vectors/colours as arrays, lists, [Serializable] objects,
// "@path" = resource, "#A/B" = object in the same file ("#" = root; in a scene file the first name is a root),
// UnityEvent = [{"target":"#..","method":"[Type.]Name","arg":v}], Animator "clips" = [{"trigger","seconds","message"}].
// An asset (.asset) is {"type":T, field: value}; a scene file is {"roots":[view, ...]}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class ViewLoader
    {
        static readonly JsonDocumentOptions options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        sealed class Context
        {
            internal GameObject root;
            internal List<GameObject> sceneRoots;
            internal readonly List<(object target, JsonElement values)> fields = new List<(object, JsonElement)>();

            internal GameObject Resolve(string path)
            {
                path = path.TrimStart('#');
                Transform found;
                if (sceneRoots == null) found = path == "" ? root.transform : root.transform.Find(path);
                else
                {
                    string[] parts = path.Split(new[] { '/' }, 2);
                    found = sceneRoots.Find(r => r.name == parts[0])?.transform;
                    if (found != null && parts.Length > 1) found = found.Find(parts[1]);
                }
                if (found == null) throw new UnityException("View reference not found: #" + path);
                return found.gameObject;
            }
        }

        internal static GameObject LoadView(string file, string name)
        {
            World.Building++;
            try
            {
                using (var doc = JsonDocument.Parse(File.ReadAllText(file), options))
                {
                    var ctx = new Context();
                    ctx.root = Build(doc.RootElement, null, ctx, name);
                    Apply(ctx);
                    return ctx.root;
                }
            }
            finally { World.Building--; }
        }

        internal static List<GameObject> LoadScene(string file)
        {
            World.Building++;
            try
            {
                using (var doc = JsonDocument.Parse(File.ReadAllText(file), options))
                {
                    var ctx = new Context { sceneRoots = new List<GameObject>() };
                    foreach (JsonElement e in doc.RootElement.GetProperty("roots").EnumerateArray()) ctx.sceneRoots.Add(Build(e, null, ctx, "GameObject"));
                    Apply(ctx);
                    return ctx.sceneRoots;
                }
            }
            finally { World.Building--; }
        }

        internal static Object LoadAsset(string file, string name)
        {
            using (var doc = JsonDocument.Parse(File.ReadAllText(file), options))
            {
                var asset = (Object)Cloner.Create(TypeByName(doc.RootElement.GetProperty("type").GetString()));
                asset.name = name;
                SetMembers(asset, doc.RootElement, new Context());
                return asset;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, Context ctx, string defaultName)
        {
            GameObject go;
            if (e.TryGetProperty("view", out JsonElement view))
            {
                var template = Resources.Load<GameObject>(view.GetString()) ?? throw new UnityException("View not found: " + view.GetString());
                go = Cloner.CloneTree(template, out _);
                if (e.TryGetProperty("set", out JsonElement overrides))
                    foreach (JsonProperty p in overrides.EnumerateObject())
                    {
                        string[] parts = p.Name.Split(':');
                        GameObject target = parts[0] == "" ? go : go.transform.Find(parts[0])?.gameObject ?? throw new UnityException("No child " + parts[0] + " in " + go.name);
                        ctx.fields.Add((target.GetComponent(TypeByName(parts[1])) ?? throw new UnityException("No " + parts[1] + " on " + target.name), p.Value));
                    }
            }
            else
            {
                go = new GameObject(defaultName);
                if (e.TryGetProperty("components", out JsonElement components))
                    foreach (JsonElement c in components.EnumerateArray())
                    {
                        Type type = TypeByName(c.GetProperty("type").GetString());
                        // A second entry of a type already on the object configures the existing
                        // component rather than adding another, whereas Unity allows several
                        // components of one type on a GameObject.
                        Component component = go.components.FirstOrDefault(x => x.GetType() == type) ?? go.AddComponent(type);
                        ctx.fields.Add((component, c));
                    }
            }
            if (e.TryGetProperty("name", out JsonElement name)) go.name = name.GetString();
            if (e.TryGetProperty("layer", out JsonElement layer))
            {
                go.layer = LayerMask.NameToLayer(layer.GetString());
                if (go.layer < 0) throw new UnityException("Unknown layer " + layer.GetString());
            }
            if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("active", out JsonElement active)) go.SetActive(active.GetBoolean());
            if (parent != null) go.transform.SetParent(parent, false);
            if (e.TryGetProperty("pos", out JsonElement pos)) go.transform.localPosition = (Vector3)Convert(pos, typeof(Vector3), ctx);
            // Only a rotation about Z, in degrees, can be given here; Unity stores full 3D
            // rotations.
            if (e.TryGetProperty("rot", out JsonElement rot)) go.transform.localRotation = Quaternion.Euler(0, 0, rot.GetSingle());
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, ctx, "GameObject");
            return go;
        }

        static void Apply(Context ctx)
        {
            foreach (var (target, values) in ctx.fields) SetMembers(target, values, ctx);
        }

        /// <summary>
        /// Unlike Unity, which only deserializes public fields and fields marked [SerializeField],
        /// this stub writes any instance field, public or not, and any writable property. Lookup
        /// walks up the base types, so a member declared on a base class is found too. A key that
        /// matches neither throws, where Unity ignores data it cannot map.
        /// </summary>
        static void SetMembers(object target, JsonElement values, Context ctx)
        {
            foreach (JsonProperty p in values.EnumerateObject())
            {
                if (p.Name == "type") continue;
                Type owner = target.GetType();
                FieldInfo field = null;
                PropertyInfo property = null;
                for (Type t = owner; t != null && field == null && property == null; t = t.BaseType)
                {
                    field = t.GetField(p.Name, Members | BindingFlags.DeclaredOnly);
                    property = field == null ? t.GetProperty(p.Name, Members | BindingFlags.DeclaredOnly) : null;
                }
                if (field != null) field.SetValue(target, Convert(p.Value, field.FieldType, ctx));
                else if (property != null && property.CanWrite) property.SetValue(target, Convert(p.Value, property.PropertyType, ctx));
                else throw new UnityException("No field " + p.Name + " on " + owner.Name);
            }
        }

        internal static object Convert(JsonElement v, Type t, object context)
        {
            var ctx = context as Context;
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (v.ValueKind == JsonValueKind.String && ctx != null && !(t == typeof(string)))
            {
                string s = v.GetString();
                if (s.StartsWith("@")) return Resources.Load(s.Substring(1), t) ?? throw new UnityException("Resource not found: " + s);
                if (s.StartsWith("#"))
                {
                    GameObject go = ctx.Resolve(s);
                    if (t == typeof(GameObject) || t == typeof(Object)) return go;
                    return go.GetComponent(t) ?? throw new UnityException("No " + t.Name + " on " + s);
                }
            }
            if (typeof(UnityEventBase).IsAssignableFrom(t))
            {
                var ev = (UnityEventBase)Activator.CreateInstance(t);
                foreach (JsonElement call in v.EnumerateArray())
                    ev.persistentCalls.Add(new PersistentCall
                    {
                        target = ctx.Resolve(call.GetProperty("target").GetString()),
                        method = call.GetProperty("method").GetString(),
                        argument = call.TryGetProperty("arg", out JsonElement arg) ? Convert(arg, typeof(object), ctx) : null
                    });
                return ev;
            }
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            if (t == typeof(object))
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Number ? (object)v.GetDouble()
                    : v.ValueKind == JsonValueKind.True ? true : v.ValueKind == JsonValueKind.False ? (object)false : v.GetRawText();
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t);
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
            {
                float[] n = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                float Get(int i, float d) { return i < n.Length ? n[i] : d; }
                if (t == typeof(Vector2)) return new Vector2(Get(0, 0), Get(1, 0));
                if (t == typeof(Vector3)) return new Vector3(Get(0, 0), Get(1, 0), Get(2, 0));
                return new Color(Get(0, 0), Get(1, 0), Get(2, 0), Get(3, 1));
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(x, t.GetGenericArguments()[0], ctx));
                return list;
            }
            object instance = Cloner.Create(t);
            SetMembers(instance, v, ctx);
            return instance;
        }

        internal static Type TypeByName(string name)
        {
            if (types.Count == 0 || !types.ContainsKey(name))
            {
                foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    try { if (!AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == Path.GetFileNameWithoutExtension(dll))) Assembly.LoadFrom(dll); }
                    catch (Exception) { }
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = a.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types.Where(x => x != null).ToArray(); }
                    foreach (Type x in all.Where(x => typeof(Object).IsAssignableFrom(x)))
                        if (!types.ContainsKey(x.Name)) types[x.Name] = x;
                }
            }
            // Types are matched by short class name only, and the first one found wins when two
            // assemblies share a name, unlike Unity, which identifies scripts by asset GUID.
            return types.TryGetValue(name, out Type type) ? type : throw new UnityException("Unknown type " + name);
        }
    }
}
