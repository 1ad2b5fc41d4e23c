// Stand-in for the Unity engine's player loop: the live objects, Awake/OnEnable/Start/Update/FixedUpdate/LateUpdate,
// coroutines, timed calls, destruction at the end of the frame (OnDestroy) and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static int Building;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(float due, bool scaled, Action action)> timers = new List<(float, bool, Action)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static readonly Dictionary<string, string> SceneFiles = new Dictionary<string, string>();
        internal static string PendingScene;
        internal static string ActiveScene = "";
        static int frame;
        static float fixedTime;

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> Objects() { return objects.Where(o => !o.destroyed).ToArray(); }

        internal static IEnumerable<Component> FindAll(Type type)
        {
            return Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        internal static void Activate(params GameObject[] roots)
        {
            var tree = roots.SelectMany(r => r.Tree()).ToList();
            foreach (GameObject go in tree) { go.isLive = true; Register(go); }
            foreach (GameObject go in tree) WakeObject(go);
        }

        static void WakeObject(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
        }

        internal static void Wake(Component component)
        {
            if (!(component is MonoBehaviour b) || b.awoken || b.destroyed) return;
            b.awoken = true;
            Invoke(b, "Awake", null);
            if (b.enabled && !b.destroyed) Enable(b);
        }

        static void Enable(MonoBehaviour b)
        {
            Invoke(b, "OnEnable", null);
            if (!b.started && !pendingStarts.Contains(b)) pendingStarts.Add(b);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (GameObject o in go.Tree().ToList())
            {
                if (nowActive) { if (o.activeInHierarchy) foreach (var b in o.components.OfType<MonoBehaviour>().ToArray()) { if (!b.awoken) Wake(b); else if (b.enabled) Enable(b); } }
                else foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray()) { StopCoroutines(b); if (b.enabled) Invoke(b, "OnDisable", null); }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour b) || !b.gameObject.isLive || !b.awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Enable(b); else Invoke(b, "OnDisable", null);
        }

        internal static bool Invoke(MonoBehaviour target, string name, object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), name, args != null);
            if (method == null) return false;
            ParameterInfo[] parameters = method.GetParameters();
            object[] callArgs = parameters.Length == 0 ? null : new[] { Convert(args?[0], parameters[0].ParameterType) };
            try
            {
                object result = method.Invoke(target, callArgs);
                // Any invoked message that returns an IEnumerator starts a coroutine here, Update
                // and the like included, while Unity runs only certain messages, such as Start, as
                // coroutines and rejects Update as one.
                if (result is IEnumerator routine) StartCoroutine(target, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
            }
            return true;
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, value);
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            if (!methods.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
                methods[(type, name)] = found = list.ToArray();
            }
            return found.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? found.FirstOrDefault();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { foreach (var co in coroutines.Where(c => c.owner == (object)owner)) co.done = true; }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; return; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogError("Exception in coroutine of " + co.owner.GetType().Name + ": " + e); co.done = true; return; }
                if (!moved) { co.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                int f = frame;
                float t = Time.time, u = Time.unscaledTime;
                switch (current)
                {
                    case WaitForSeconds w: co.waitUntil = () => Time.time >= t + w.seconds - 1e-4f; break;
                    case WaitForSecondsRealtime r: co.waitUntil = () => Time.unscaledTime >= u + r.seconds - 1e-4f; break;
                    case Coroutine other: co.waitUntil = () => other.done; break;
                    // Every yield not matched above resumes on the next frame after Update,
                    // including WaitForEndOfFrame and WaitForFixedUpdate, which in Unity resume at
                    // the end of the same frame and after the next fixed step.
                    default: co.waitUntil = () => frame > f; break;
                }
                return;
            }
        }

        internal static void AddTimer(float seconds, bool scaled, Action action)
        {
            timers.Add(((scaled ? Time.time : Time.unscaledTime) + seconds, scaled, action));
        }

        internal static void QueueDestroy(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }

        internal static void Frame(float dt)
        {
            frame++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledTime += dt;
            Time.time += Time.deltaTime;
            RunStarts();
            fixedTime += Time.deltaTime;
            // No cap on catch-up steps: Unity clamps the frame's delta time with
            // Time.maximumDeltaTime, but here a frame of 1 s with a fixed step of 0.02 s runs all
            // 50 FixedUpdate and physics steps.
            while (Time.timeScale > 0f && fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Broadcast("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)) co.done = true;
                if (!co.done && co.waitUntil()) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            Broadcast("LateUpdate");
            foreach (var timer in timers.ToArray())
            {
                if ((timer.scaled ? Time.time : Time.unscaledTime) + 1e-4f < timer.due) continue;
                timers.Remove(timer);
                timer.action();
            }
            EndOfFrame();
            Input.EndFrame();
        }

        static void RunStarts()
        {
            for (int round = 0; round < 20 && pendingStarts.Count > 0; round++)
            {
                foreach (MonoBehaviour b in pendingStarts.ToArray())
                {
                    if (b.destroyed || b.started) { pendingStarts.Remove(b); continue; }
                    if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                    pendingStarts.Remove(b);
                    b.started = true;
                    Invoke(b, "Start", null);
                }
                if (pendingStarts.All(b => !b.enabled || b.destroyed || !b.gameObject.activeInHierarchy)) break;
            }
        }

        static void Broadcast(string name)
        {
            foreach (GameObject go in Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.destroyed && b.enabled && b.started && FindMethod(b.GetType(), name, false) != null) Invoke(b, name, null);
            }
        }

        internal static void EndOfFrame()
        {
            for (int round = 0; round < 10 && destroyQueue.Count > 0; round++)
            {
                var batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in batch) DestroyNow(obj);
            }
            if (PendingScene != null) LoadScene();
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = go.Tree().ToList();
                foreach (GameObject o in tree)
                    foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => b.awoken && !b.destroyed).ToArray())
                        Invoke(b, "OnDestroy", null);
                foreach (GameObject o in tree)
                {
                    o.destroyed = true;
                    foreach (Component c in o.components) c.destroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && b.awoken) Invoke(b, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }

        static void LoadScene()
        {
            string name = PendingScene;
            PendingScene = null;
            if (!SceneFiles.TryGetValue(name, out string file))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in Objects().Where(o => o.transform.parent == null && !o.keepOnLoad)) DestroyNow(go);
            string previous = ActiveScene;
            Activate(ViewLoader.LoadScene(file).ToArray());
            ActiveScene = name;
            SceneManagement.SceneManager.RaiseLoaded(previous, name);
        }

        internal static void Reset()
        {
            PendingScene = null;
            foreach (GameObject go in Objects().Where(o => o.transform.parent == null)) DestroyNow(go);
            destroyQueue.Clear();
            objects.Clear();
            pendingStarts.Clear();
            coroutines.Clear();
            timers.Clear();
            ActiveScene = "";
            frame = 0;
            fixedTime = 0f;
        }
    }
}
