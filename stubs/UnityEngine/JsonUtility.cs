// Stand-in for the Unity engine's JsonUtility, handing to System.Text.Json: public and [SerializeField] fields,
// lists and [Serializable] classes (also without a parameterless constructor); enums as numbers.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToNode(obj).ToJsonString(); }

        public static T FromJson<T>(string json)
        {
            using (var doc = JsonDocument.Parse(json)) return (T)ViewLoader.Convert(doc.RootElement, typeof(T), null);
        }

        static JsonNode ToNode(object value)
        {
            switch (value)
            {
                // A null string or class field is written as JSON null in this stub, whereas Unity
                // writes an empty string or an object of default field values.
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(System.Convert.ToInt64(e));
                case IList list: return new JsonArray(list.Cast<object>().Select(ToNode).ToArray());
            }
            Type type = value.GetType();
            if (type.IsPrimitive) return JsonValue.Create(System.Convert.ToDouble(value));
            var node = new JsonObject();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(Cloner.IsSerialized))
                    if (!(f.GetValue(value) is Object)) node[f.Name] = ToNode(f.GetValue(value));
            return node;
        }
    }
}
