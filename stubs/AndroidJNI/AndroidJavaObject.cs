// Stand-in for Unity's Android JNI bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass): a plain device that logs static calls.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("JNI " + className + "." + methodName);
        }

        /// <summary>Answers Build$VERSION.SDK_INT (Host.AndroidSdkLevel) and UnityPlayer.currentActivity;
        /// any other field reads as default.</summary>
        public T GetStatic<T>(string fieldName)
        {
            string name = className.Replace('/', '.') + "." + fieldName;
            if (name == "android.os.Build$VERSION.SDK_INT") return (T)(object)Host.AndroidSdkLevel;
            if (name == "com.unity3d.player.UnityPlayer.currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
            Debug.Log("JNI unknown static field " + name);
            return default(T);
        }
    }
}
