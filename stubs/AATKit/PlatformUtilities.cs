// Stand-in for the AATKit ad SDK's platform helpers (com.amazon.aatkit.PlatformUtilities).
using UnityEngine;

namespace com.amazon.aatkit
{
    public static class PlatformUtilities
    {
        /// <summary>This device stand-in never grants location permission.</summary>
        public static bool IsLocationPermissionGranted()
        {
            Debug.Log("AATKit IsLocationPermissionGranted False");
            return false;
        }
    }
}
