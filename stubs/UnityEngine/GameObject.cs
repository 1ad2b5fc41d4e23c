// Stand-in for the Unity engine's GameObject: components (RequireComponent honoured), active state with deferred
// Awake, lookups by type in the object, its children and parents, Find by name or path, and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isLive;
        internal bool keepOnLoad;
        private bool active = true;
        private string objectTag = "Untagged";

        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject => this;

        public string tag
        {
            get { return objectTag; }
            set
            {
                if (value != "Untagged" && !ProjectSettings.Tags.Contains(value)) throw new UnityException("Tag: " + value + " is not defined.");
                objectTag = value;
            }
        }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, where Unity gives a plain Transform to objects
            // outside the UI.
            transform = new RectTransform();
            transform.Attach(this);
            components.Add(transform);
            if (World.Building == 0) { isLive = true; World.Register(this); }
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (isLive && before != activeInHierarchy) World.ActiveChanged(this, activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1 })
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
            // Asking for a Transform or RectTransform quietly returns the existing one, where
            // Unity refuses to add a second Transform.
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            // DisallowMultipleComponent is not checked, so a second component of such a type is
            // added, which Unity refuses.
            var component = (Component)Activator.CreateInstance(type);
            component.Attach(this);
            components.Add(component);
            if (isLive && activeInHierarchy) World.Wake(component);
            return component;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !IsNull(c) && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !IsNull(c) && c is T).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            result.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, result);
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too, whereas Unity's GetComponentInParent without
            // includeInactive skips them.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, false); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }

        void SendMessage(string methodName, object value, bool hasValue)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                if (!IsNull(behaviour)) World.Invoke(behaviour, methodName, hasValue ? new[] { value } : null);
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in World.Objects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                Transform found = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Tree()) yield return go;
        }
    }
}
