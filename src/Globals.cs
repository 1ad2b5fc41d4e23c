/*
 * Holds app-wide settings on a singleton: store links, ad and rate-prompt pacing, unlock
 * thresholds and runtime flags. On Awake it fixes display and input settings, seeds Unity's random
 * generator from the tick count, and copies the platform-specific links into rateAppLink and
 * ourGamesLink. The consent handlers at the end start or reconfigure analytics and ads once the
 * player answers the consent panel.
 */
using UnityEngine;

public class Globals:Singleton<Globals>
{
	[HideInInspector]
	public bool iapEnabled;
	[HideInInspector]
	public string ourGamesLink = "";
	[HideInInspector]
	public string rateAppLink = "";

	public int applicationId = 46;
	public string privacyPolicyLink = "http://examplestudio.example/PrivacyPolicy/policy.html";

	public string ourGamesLink_Android = "https://play.google.com/store/apps/developer?id=Example+Studio";
	public string ourGamesLink_IOS = "https://play.google.com/store/apps/developer?id=Example+Studio";

	public string fbFanpageLink = "https://www.facebook.com/ExampleStudio-000000000000000?fref=ts";
	public string fbFanpageApplication = "fb://page/000000000000000";

	public string rateAppLink_iOS = "";
	public string rateAppLink_Android = "https://play.google.com/store/apps/details?id=com.examplestudio.mrshot";

	public int rateAppPanelFirstAppearAfterLevel = 7;
	public int rateAppPanelShowFrequency = 6;
	public int showAdsFrequency = 5;
	public int showAdsFirstAppearAfterLevel = 10;
	public int gemsForInterstitialAd = 1;

	/// <summary>
	/// Standard-mode stars needed before Hostage mode unlocks; HostagesButtonMainMenu compares
	/// against this.
	/// </summary>
	internal int starsToUnlockHostages = 100;
	public bool ios;
	public bool googlePlayLoggedIn;

	public int watchedAdPrize;
	public bool isUserPrefenecesNetworkSync;
	public bool serverLoggedIn;

	// gameplay
	public SinglePlayerGameData gameData;

	void Awake()
	{	
		InitializeGlobalsVariables();
	}

	void InitializeGlobalsVariables()
	{
		InitializeDisplaySettings();
		// Seeding from the tick count gives each launch a different UnityEngine.Random sequence.
		Random.InitState(System.Environment.TickCount);
		SetPlatformDependecies();
	}

	void InitializeDisplaySettings()
	{
		// Setting VSync to OFF because iphone / unity not supports it, but android does. 
		// Default targetFrameRate for AndroidPlayer / AppStore is 30, i'm setting it to maximum 60FPS
		QualitySettings.vSyncCount = 0;
		// With multi-touch off, only one touch is reported at a time.
		Input.multiTouchEnabled = false;
		Application.targetFrameRate = 60;
		// Remove timeout for sleeping, to allow bullet_settler to hang for maximum time ( without it screen blanks itselft after 15 sec)
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Fills rateAppLink and ourGamesLink from the per-platform fields and sets iapEnabled; editor
	/// and desktop builds get empty links and purchases disabled.
	/// </summary>
	void SetPlatformDependecies()
	{
		RuntimePlatform runtimePlatform = Application.platform;
		if (runtimePlatform == RuntimePlatform.IPhonePlayer)
		{
			SetIOSDependecies();
		}
		else if (runtimePlatform == RuntimePlatform.Android)
		{
			SetAndroidDependecies();
		}
		else
		{
			SetDefaultPlatformDependecies();
		}
	}

	void SetAndroidDependecies()
	{
		rateAppLink = rateAppLink_Android;
		ourGamesLink = ourGamesLink_Android;

		iapEnabled = true;

	}

	void SetIOSDependecies()
	{
		rateAppLink = rateAppLink_iOS;
		ourGamesLink = ourGamesLink_IOS;
		iapEnabled = true;
		ios = true;
	}

	void SetDefaultPlatformDependecies()
	{
		rateAppLink = "";
		ourGamesLink = "";

		iapEnabled = false;
	}

	#region Rodo methods

	/// <summary>
	/// Consent given: analytics starts before ads are initialized.
	/// </summary>
	public void OnRodoAccepted() // consent TRUE
	{
		CluifyManager.InitializeCluify();
		AdsController.instance.InitializeAds();
	}

	/// <summary>
	/// Consent withheld: only ads are reconfigured with false, and analytics is not started.
	/// </summary>
	public void OnRodoConsentWithhold() // consent FALSE
	{
        AdsController.instance.Reconfigure(false);
    }
	#endregion
}
