/*
 * Serializable record of what is kept between runs: ad and game counters, purchase flags, consent,
 * audio toggles, coins, owned skins and profile strings; the initializers give a fresh player 500
 * coins with music and sound on.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    //AdMob
    public int displayedInterstitialAdsNumber;
    public int watchedV4VCAdsNumber;
    //Statistics
    public int completedGamesNumber;
    //Reviews
    public int gameRuns;
    public bool gameRated;

    //Purchases
    public bool adsDisabled_IAP;
    public bool allLevelsUnlocked_IAP;

    //Other
    public bool RODOAccepted;
    public bool music = true;
    public bool sound = true;
    public int money = 500;

    public PlayerSkins skins = new PlayerSkins();

    public string playerName = "";
    public string userId = "";
    public string saveDate = "";
}
