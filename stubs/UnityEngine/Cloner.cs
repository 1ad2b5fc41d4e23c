// Stand-in for the Unity engine's object duplication: Instantiate copies a GameObject tree with its components'
// serialized fields, pointing references inside the copied tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> copied = new Dictionary<Type, FieldInfo[]>();

        internal static GameObject CloneTree(GameObject source, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            World.Building++;
            try
            {
                GameObject clone = CloneObject(source, null, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                    CopyFields(pair.Key, pair.Value, map);
                return clone;
            }
            finally { World.Building--; }
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { layer = source.layer };
            clone.tag = source.tag;
            if (!source.activeSelf) clone.SetActive(false);
            map[source] = clone;
            map[source.transform] = clone.transform;
            var from = (RectTransform)source.transform;
            var to = (RectTransform)clone.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            to.offsetMax = from.offsetMax;
            if (parent != null) clone.transform.SetParent(parent, false);
            foreach (Component component in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(clone);
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in source.transform.children) CloneObject(child.gameObject, clone.transform, map);
            return clone;
        }

        internal static FieldInfo[] CopiedFields(Type type)
        {
            if (copied.TryGetValue(type, out var found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                list.AddRange(t.GetFields(Fields).Where(f => IsSerialized(f) || (t.Assembly == typeof(Object).Assembly && !f.IsInitOnly)));
            return copied[type] = list.ToArray();
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface && !typeof(IDictionary).IsAssignableFrom(t);
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in CopiedFields(source.GetType())) f.SetValue(target, Copy(f.GetValue(source), map));
            if (source is Behaviour b && !b.enabled) ((Behaviour)target).enabled = false;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object clone) ? clone : o;
                case string _: return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(Copy(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Copy(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsValueType || !(type.IsSerializable || value is UnityEventBase)) return value;
            object copy = Create(type);
            // Inside a nested serializable object every field not marked NonSerialized is copied
            // when its type serializes, private ones included, while Unity copies only public or
            // [SerializeField] fields there.
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields).Where(f => !f.IsNotSerialized && IsSerializableType(f.FieldType)))
                    f.SetValue(copy, Copy(f.GetValue(value), map));
            return copy;
        }

        internal static object Create(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static object CopyAsset(Object original)
        {
            // MemberwiseClone makes a shallow copy, so lists, arrays and nested serializable
            // objects stay shared with the original, whereas Unity's Instantiate of an asset gives
            // the copy its own.
            var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            return copy;
        }
    }
}
