/*
 * Starts the Cluify Android SDK once per process through JNI calls. Below API level 23, where
 * Android has no runtime permissions, it starts the SDK directly; otherwise it asks the Java side
 * to request permissions. Both calls pass the current Unity activity. isInitialized is set after
 * either path, so any later call returns at once.
 */
using UnityEngine;

public class CluifyManager {
    public static int RUNTIME_PERMISSIONS_MIN_SDK_LEVEL = 23;
    private static bool isInitialized = false;

    public static void InitializeCluify() {
        if (isInitialized) {
            return;
        }

        if (GetSDKLevel() < RUNTIME_PERMISSIONS_MIN_SDK_LEVEL) {
            Debug.Log("Starting cluify");
            StartCluify();
        } else {
            Debug.Log("Requesting permissions");
            RequestCluifyPermissions();
        }
        isInitialized = true;
    }

    public static void StartCluify() {
        using (AndroidJavaClass cls = new AndroidJavaClass("com.cluify.android.CluifyManager")) {
            cls.CallStatic("start", new object[] { GetActivity() });
        }
    }

    public static void RequestCluifyPermissions() {
        using (AndroidJavaClass cls = new AndroidJavaClass("com.cluify.android.CluifyManager")) {
            cls.CallStatic("requestPermissions", new object[] { GetActivity() });
        }
    }

    public static AndroidJavaObject GetActivity() {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public static int GetSDKLevel() {
        // Reads Build.VERSION.SDK_INT; the nested Java class is addressed with $ in its name.
        using (AndroidJavaClass buildVersion = new AndroidJavaClass("android/os/Build$VERSION")) {
            return buildVersion.GetStatic<int>("SDK_INT");
        }
    }
}
