/*
 * Runs after each finished game: counts it and, once the count has reached the first-ad level and
 * then every showAdsFrequency games, shows an interstitial ad (unless ads were bought off or none
 * is loaded) and counts it. The player data is saved either way.
 */
public static class GameEndPermissions
{
    public static void ShowSpecialPanel()
    {
        UserPreferences userPreferences = UserPreferences.instance;
        PlayerData playerData = userPreferences.playerData;
        Globals globals = Globals.instance;

        playerData.completedGamesNumber++;

        int gamesSinceFirstAd = playerData.completedGamesNumber - globals.showAdsFirstAppearAfterLevel;
        if (gamesSinceFirstAd >= 0
            && gamesSinceFirstAd % globals.showAdsFrequency == 0
            && !playerData.adsDisabled_IAP
            && AdsController.instance.InterstitialAdLoaded)
        {
            AdsController.instance.ShowInterstitialAd();
            playerData.displayedInterstitialAdsNumber++;
        }

        userPreferences.Save();
    }
}
