/*
 * Sets up the AATKit ad SDK once, with consent marked as obtained and geolocation enabled only
 * when location permission is already granted, then creates a fullscreen placement and a rewarded
 * placement that reload on their own. Awake keeps the object across scene loads and adds an
 * AATKitBinding if none exists; the SDK itself starts only when InitializeAds is called. Consent
 * state changes through Reconfigure, and calling InitializeAds again restores obtained consent if
 * it was withheld. The show methods act only when the placement has an ad, and native callbacks
 * reach the listener methods through this object's name.
 */
using UnityEngine;
using com.amazon.aatkit;

public class AdsController : Singleton<AdsController> {
    
    public static Observable.Subject OnRewardedAdWatched = new Observable.Subject();

    #region Placements

    private const string interstitialPlacement = "FullscreenPlacement";
    private const string rewardedPlacement = "RewardedVideoAd";

    #endregion
    
    /// <summary>
    /// Guards CreatePlacements so each placement is created only once for this object.
    /// </summary>
    private bool placementsCreated = false;
    private bool initialized = false;
    /// <summary>
    /// Last consent state sent to the SDK; InitializeAds reads it to decide whether to reconfigure.
    /// </summary>
    private bool consentObtained = false;

    private string version = "";
    
    public bool InterstitialAdLoaded => AATKitBinding.HasAdForPlacement(interstitialPlacement);
    public bool RewardedAdLoaded => AATKitBinding.HasAdForPlacement(rewardedPlacement);
    
    void Awake () {
        DontDestroyOnLoad(gameObject);

        if (FindObjectOfType<AATKitBinding>() == null) {
            gameObject.AddComponent<AATKitBinding>();
        }
    }


    /// <summary>
    /// The first call starts the SDK and logs its version. Later calls only act after
    /// Reconfigure(false), when they send obtained consent again.
    /// </summary>
    public void InitializeAds()
    {
        if(!initialized)
        {
            InitializeAATKit();
            version = AATKitBinding.GetVersion();
            Debug.Log("AATKIT version : " + version);
            initialized = true;
            consentObtained = true;
        }
        else
        {
            if(!consentObtained)
            {
                Reconfigure(true);
            }
        }
        
    }

    protected void InitializeAATKit() {
        AATKitConfiguration config = new AATKitConfiguration();
        config.ConsentRequired = true;
        config.SimpleConsent = AATKitConfiguration.Consent.OBTAINED;

        // Geolocation use is read once here from the current permission state.
        config.UseGeoLocation = IsLocationGranted();
        config.UseDebugShake = false;

        //Instance Name must be the name of this game object. This is needed to route callbacks to this instance
        //from the native code.
        AATKitBinding.Init(this.gameObject.name, config);

        if (!placementsCreated)
        {
            CreatePlacements();
        }
    }

    public bool IsLocationGranted()
    {
        return PlatformUtilities.IsLocationPermissionGranted();
    }

    /// <summary>
    /// True sends OBTAINED and false sends WITHHELD, both with ConsentRequired set; consentObtained
    /// is updated after the SDK call.
    /// </summary>
    public void Reconfigure(bool value)
    {
        if(!value)
        {
            AATKitConfiguration config = new AATKitConfiguration();
            config.SimpleConsent = AATKitConfiguration.Consent.WITHHELD;
            config.ConsentRequired = true;

            AATKitBinding.ReconfigureUsingConfiguration(config);
            consentObtained = false;
        }
        else
        {
            AATKitConfiguration config = new AATKitConfiguration();
            config.SimpleConsent = AATKitConfiguration.Consent.OBTAINED;
            config.ConsentRequired = true;
            AATKitBinding.ReconfigureUsingConfiguration(config);
            consentObtained = true;
        }
    }

    private void CreatePlacements()
    {
        AATKitBinding.CreatePlacement(interstitialPlacement, AATKitBinding.PlacementSize.Fullscreen);
        AATKitBinding.StartPlacementAutoReload(interstitialPlacement);
        
        AATKitBinding.CreatePlacement(rewardedPlacement, AATKitBinding.PlacementSize.Rewarded);
        AATKitBinding.StartPlacementAutoReload(rewardedPlacement);
        
        placementsCreated = true;
    }

    /// <summary>
    /// Does nothing when no ad is loaded, so the caller gets no sign that nothing was shown.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (InterstitialAdLoaded)
        {
            AATKitBinding.ShowPlacement(interstitialPlacement);
        }
    }
    
    public void ShowRewardedAd()
    {
        if (RewardedAdLoaded)
        {
            AATKitBinding.ShowPlacement(rewardedPlacement);
        }
    }
    
    #region AATKitListeners

    public void OnHaveAd(string placementName)
    {
        Debug.Log("onHaveAd event: " + placementName);
    }

    public void OnHaveAdOnMultiSizeBanner(string placementName)
    {
        Debug.Log("onHaveAdOnMultiSizeBanner event: " + placementName);
    }

    public void OnNoAd(string placementName)
    {
        Debug.Log("onNoAd event: " + placementName);
    }

    public void OnPauseForAd(string placementName)
    {
        Debug.Log("onPauseForAd event: " + placementName);
    }

    public void OnResumeAfterAd(string placementName)
    {        
        Debug.Log("OnResumeAfterAd event: " + placementName);
    }

    public void OnShowingEmpty(string placementName)
    {
        Debug.Log("onShowingEmpty event: " + placementName);
    }

    /// <summary>
    /// Only the rewarded placement raises OnRewardedAdWatched; an incentive from any other
    /// placement is only logged.
    /// </summary>
    public void OnUserEarnedIncentive(string placementName)
    {
        Debug.Log("OnUserEarnedIncentive: " + placementName);

        if(placementName.Equals(rewardedPlacement))
        {
            OnRewardedAdWatched.Rise();
        }
    }

    public void OnObtainedAdRules(string fromTheServer)
    {
        Debug.Log("onObtainedAdRules event: " + fromTheServer);
    }

    #endregion
}
