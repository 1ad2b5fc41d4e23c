// Stand-in for the AATKit ad SDK's Unity binding (com.amazon.aatkit.AATKitBinding): plain ads without network, every call logged.
using System.Collections.Generic;
using UnityEngine;

namespace com.amazon.aatkit
{
    public class AATKitBinding : MonoBehaviour
    {
        public enum PlacementSize { Fullscreen, Rewarded }

        private static string listenerName;
        private static readonly Dictionary<string, PlacementSize> placements = new Dictionary<string, PlacementSize>();
        private static readonly HashSet<string> autoReloading = new HashSet<string>();

        /// <summary>Starts the SDK; its callbacks go to the GameObject named listenerObjectName.</summary>
        public static void Init(string listenerObjectName, AATKitConfiguration configuration)
        {
            listenerName = listenerObjectName;
            Debug.Log("AATKit Init consent=" + configuration.SimpleConsent + " required=" + configuration.ConsentRequired);
        }

        public static string GetVersion()
        {
            Debug.Log("AATKit GetVersion");
            // The real binding returns the SDK's version; this one always returns a fixed text.
            return "stand-in";
        }

        public static void ReconfigureUsingConfiguration(AATKitConfiguration configuration)
        {
            Debug.Log("AATKit Reconfigure consent=" + configuration.SimpleConsent + " required=" + configuration.ConsentRequired);
        }

        public static void CreatePlacement(string placementName, PlacementSize size)
        {
            placements[placementName] = size;
            Debug.Log("AATKit CreatePlacement " + placementName + " " + size);
        }

        public static void StartPlacementAutoReload(string placementName)
        {
            if (placements.ContainsKey(placementName)) autoReloading.Add(placementName);
            Debug.Log("AATKit StartPlacementAutoReload " + placementName);
        }

        /// <summary>An auto-reloading placement always has an ad ready here.</summary>
        public static bool HasAdForPlacement(string placementName)
        {
            bool hasAd = autoReloading.Contains(placementName);
            Debug.Log("AATKit HasAdForPlacement " + placementName + " " + hasAd);
            return hasAd;
        }

        /// <summary>Plays the ad at once: the listener gets OnPauseForAd, OnUserEarnedIncentive
        /// (rewarded placements only) and OnResumeAfterAd.</summary>
        public static bool ShowPlacement(string placementName)
        {
            if (!autoReloading.Contains(placementName))
            {
                Debug.Log("AATKit ShowPlacement refused, no ad: " + placementName);
                return false;
            }
            Debug.Log("AATKit Show " + placementName);
            GameObject listener = listenerName == null ? null : GameObject.Find(listenerName);
            if (listener == null)
            {
                Debug.LogError("AATKit listener not found: " + listenerName);
                return true;
            }
            listener.SendMessage("OnPauseForAd", placementName);
            if (placements[placementName] == PlacementSize.Rewarded)
            {
                listener.SendMessage("OnUserEarnedIncentive", placementName);
            }
            listener.SendMessage("OnResumeAfterAd", placementName);
            return true;
        }
    }
}
