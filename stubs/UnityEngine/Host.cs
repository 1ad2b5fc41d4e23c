// Host control of the engine stand-in (no Unity counterpart): the host (the example, the tests) gives the scenes'
// files, runs frames, sets the pointer and keys, delivers contacts, clicks buttons and reads the console lines.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;
        public static readonly List<string> Log = new List<string>();
        public static bool Echo { get; set; }
        public static bool QuitRequested { get; set; }
        public static int AndroidSdkLevel { get; set; } = 30;

        internal static void Write(string line)
        {
            Log.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        public static void SetScene(string name, string file) { World.SceneFiles[name] = file; }
        public static void LoadScene(string name) { SceneManagement.SceneManager.LoadScene(name); World.EndOfFrame(); }
        public static string ActiveScene => World.ActiveScene;
        public static void Frame() { World.Frame(FrameTime); }

        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f && !QuitRequested; t += FrameTime) Frame();
        }

        public static void SetMouse(Vector2 screenPosition, bool down) { Input.SetMouse(screenPosition, down); }
        public static void PressKey(KeyCode key) { Input.PressKey(key); }

        // Collision between two objects: each one's behaviours get OnCollisionEnter2D about the other; without a
        // speed the relative speed of their bodies is used. The normal points from the other object to this one.
        public static void Collide(GameObject a, GameObject b, float? relativeSpeed = null)
        {
            Collider2D ca = SolidCollider(a), cb = SolidCollider(b);
            if (ca == null || cb == null) return;
            Vector2 va = a.GetComponentInParent<Rigidbody2D>()?.velocity ?? Vector2.zero;
            Vector2 vb = b.GetComponentInParent<Rigidbody2D>()?.velocity ?? Vector2.zero;
            Vector2 relative = relativeSpeed.HasValue ? (va - vb).normalized * relativeSpeed.Value : va - vb;
            Vector2 normal = ((Vector2)(a.transform.position - b.transform.position)).normalized;
            if (normal == Vector2.zero) normal = Vector3.up;
            if (relative == Vector2.zero && relativeSpeed.HasValue) relative = -normal * relativeSpeed.Value;
            Vector2 point = (a.transform.position + b.transform.position) / 2f;
            Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b, collider = cb, relativeVelocity = relative, contacts = new[] { new ContactPoint2D { point = point, normal = normal } } });
            Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a, collider = ca, relativeVelocity = -relative, contacts = new[] { new ContactPoint2D { point = point, normal = -normal } } });
        }

        // Trigger contact (entering, or leaving with exit): the trigger's behaviours and the other object's behaviours
        // each get the other collider.
        public static void Trigger(GameObject trigger, GameObject other, bool exit = false)
        {
            Collider2D ct = Colliders(trigger).FirstOrDefault(c => c.isTrigger), co = Colliders(other).FirstOrDefault();
            if (ct == null || co == null) return;
            string message = exit ? "OnTriggerExit2D" : "OnTriggerEnter2D";
            Send(trigger, message, co);
            Send(other, message, ct);
        }

        public static bool HasTrigger(GameObject go) { return Colliders(go).Any(c => c.isTrigger); }

        static IEnumerable<Collider2D> Colliders(GameObject go)
        {
            return go.activeInHierarchy ? go.GetComponents<Collider2D>().Where(c => c.enabled) : Enumerable.Empty<Collider2D>();
        }

        static Collider2D SolidCollider(GameObject go) { return Colliders(go).FirstOrDefault(c => !c.isTrigger) ?? Colliders(go).FirstOrDefault(); }

        static void Send(GameObject go, string message, object argument)
        {
            foreach (var b in go.GetComponents<MonoBehaviour>()) if (b.awoken) World.Invoke(b, message, new[] { argument });
        }

        // Finds the active object of that name ("Name#k": the k-th one in hierarchy order) or path.
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('#');
            int index = parts.Length > 1 && int.TryParse(parts[1], out int k) ? k : 1;
            if (parts[0].Contains("/")) return GameObject.Find(parts[0]);
            return Roots().SelectMany(r => r.Tree())
                .Where(o => o.name == parts[0] && o.activeInHierarchy).Skip(index - 1).FirstOrDefault();
        }

        // Clicks the button on the named object; a disabled, not interactable (or under a group that is not) or inactive button does not click.
        public static bool Click(string name)
        {
            Button button = Find(name)?.GetComponent<Button>();
            if (button == null || !button.enabled || !button.IsInteractable()) return false;
            button.onClick.Invoke();
            return true;
        }

        public static IEnumerable<GameObject> Roots() { return World.Objects().Where(o => o.transform.parent == null); }

        public static void Reset()
        {
            World.Reset();
            SceneManagement.SceneManager.ClearHandlers();
            Input.Reset();
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Screen.width = 1080;
            Screen.height = 1920;
            Application.platform = RuntimePlatform.Android;
            Application.systemLanguage = SystemLanguage.English;
            AndroidSdkLevel = 30;
            QuitRequested = false;
            Log.Clear();
        }
    }
}
