// Stand-in for the Unity engine's UnityEngine.Events: UnityEvent with runtime listeners and the persistent calls a view
// wires (target object, method name found on its components, optional argument).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class PersistentCall
    {
        public GameObject target;
        public string method;
        public object argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        protected void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.target == null) continue;
                string[] parts = call.method.Split('.');
                string method = parts[parts.Length - 1];
                object[] callArgs = call.argument != null ? new[] { call.argument } : args;
                // Only MonoBehaviours on the target are searched, so a persistent call that Unity
                // would aim at the GameObject itself, such as SetActive, is not sent to the
                // GameObject's own methods here.
                foreach (var behaviour in call.target.GetComponents<MonoBehaviour>())
                    if ((parts.Length == 1 || behaviour.GetType().Name == parts[0]) && World.Invoke(behaviour, method, callArgs)) break;
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction listener in listeners.ToArray()) listener();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> listener in listeners.ToArray()) listener(arg0);
        }
    }
}
