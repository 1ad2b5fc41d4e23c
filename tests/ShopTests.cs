/*
 * Drives the skins shop, the coin shop, the store purchase callbacks and the ad controller through
 * a booted game. Buttons are clicked by object name, and results are read from component states,
 * texts and Host.Log. Several tests boot the same folder again to prove a change was saved. Tests
 * that touch the store or ads call FreshStatics before booting, because IAPController and
 * AATKitBinding keep static state that would otherwise carry over from an earlier test.
 */
using System.Linq;
using System.Reflection;
using com.amazon.aatkit;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// This is re-read through UserPreferences.instance on every access, so after
    /// GameHost.Boot(folder) it reflects the reloaded data.
    /// </summary>
    static PlayerData Data => UserPreferences.instance.playerData;
    /// <summary>
    /// k is the 1-based cell position used throughout, from 1 to 3.
    /// </summary>
    static SkinGridElement Cell(int k) { return Host.Find("SkinGridElement(Clone)#" + k).GetComponent<SkinGridElement>(); }

    // The store controller and the ad SDK's placements are static: start each test from a fresh process's state.
    static void FreshStatics()
    {
        // The private static store controller is nulled so that no controller from an earlier test
        // is reused.
        typeof(IAPController).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Both AATKitBinding statics are emptied through their own Clear method, found by
        // reflection because their types aren't referenced here.
        foreach (string f in new[] { "placements", "autoReloading" })
        { object c = typeof(AATKitBinding).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); c.GetType().GetMethod("Clear").Invoke(c, null); }
        UnityPurchasing.LocalizedPrices.Clear();
    }

    [Fact]
    public void SkinsShop_BuyPickAndDressTheCharacter()
    {
        string folder = GameHost.Boot();
        GameHost.Click("SkinsBtn");
        Host.Run(1.5f);
        // At the start, skin 1 is free and in use, and skins 2 and 3 cost 400 and 2000 coins.
        Assert.Equal(new[] { "0", "400", "2000" }, new[] { 1, 2, 3 }.Select(k => Cell(k).skinPriceText.text));
        Assert.Equal(SkinGridElementState.InUse, Cell(1).state);
        Assert.True(Cell(1).ownedSkinMark.activeInHierarchy);
        Assert.Equal("1/3", GameHost.Text("SkinsCounter"));
        Assert.Equal(-250f, Host.Find("Mask").GetComponent<RectTransform>().offsetMax.y, 2);

        // Skin 3 costs 2000 but only 500 coins are held, so buying opens the coin shop panel
        // instead, takes nothing and leaves the cell LockedSelected.
        GameHost.Click("SkinGridElement(Clone)#3");
        GameHost.Click("BuySkinBtn");
        Assert.NotNull(Object.FindObjectOfType<UI_IAPPanel>());
        Assert.Equal(500, Data.money);
        Assert.Equal(SkinGridElementState.LockedSelected, Cell(3).state);

        // Selecting another skin returns skin 3 to Locked. Buying skin 2 then takes 400 of the 500
        // coins, puts skin 2 in use, demotes skin 1 to Owned and removes the buy button.
        GameHost.Click("SkinGridElement(Clone)#2");
        Assert.Equal(SkinGridElementState.Locked, Cell(3).state);
        GameHost.Click("BuySkinBtn");
        Assert.Equal(100, Data.money);
        Assert.Equal(new[] { SkinGridElementState.Owned, SkinGridElementState.InUse, SkinGridElementState.Locked }, new[] { 1, 2, 3 }.Select(k => Cell(k).state));
        Assert.Null(Host.Find("BuySkinBtn"));
        Assert.Equal("2/3", GameHost.Text("SkinsCounter"));
        Assert.Equal("2/3", GameHost.Text("SkinsCount"));
        Assert.Equal("100", GameHost.Text("MoneyText"));
        Assert.Equal("skin2_skin_main_panel", Host.Find("SkinPreview").GetComponent<Image>().sprite.name);

        GameHost.Click("SkinsCloseBtn");
        Host.Run(1f);
        Assert.Null(Object.FindObjectOfType<SkinsPanelController>());
        GameHost.Click("PlayBtn");
        Host.Run(5f);
        CharacterSkin skin = Object.FindObjectOfType<CharacterSkin>();
        Assert.Equal("skin2_skin_body", skin.bodySpriteRenderer.sprite.name);
        Assert.Equal("skin2_skin_arm_gun", skin.armSpriteRenderer.sprite.name);
        GameHost.NoErrors();

        // Rebooting the same folder shows that the purchase, the choice and the balance were
        // saved.
        GameHost.Boot(folder);
        Assert.Equal(2, Data.skins.ChoosenSkin);
        Assert.True(Data.skins.IsOwned(2));
        Assert.Equal(100, Data.money);
    }

    [Fact]
    public void SkinCells_PickingOwnedUsesItAndDropsSelection_LockedSelectedAgainOnlyPreviews()
    {
        GameHost.Boot();
        Data.skins.UnlockSkin(2);
        GameHost.Click("SkinsBtn");
        // A second click on an already selected locked cell keeps it LockedSelected with the buy
        // button still shown, so it only previews the skin.
        GameHost.Click("SkinGridElement(Clone)#3");
        GameHost.Click("SkinGridElement(Clone)#3");
        Assert.Equal(SkinGridElementState.LockedSelected, Cell(3).state);
        Assert.NotNull(Host.Find("BuySkinBtn"));
        // Picking an owned skin uses it at once and saves it as chosen. It also clears skin 3's
        // selection and hides the buy button.
        GameHost.Click("SkinGridElement(Clone)#2");
        Assert.Equal(new[] { SkinGridElementState.Owned, SkinGridElementState.InUse, SkinGridElementState.Locked }, new[] { 1, 2, 3 }.Select(k => Cell(k).state));
        Assert.Null(Host.Find("BuySkinBtn"));
        Assert.Equal(2, Data.skins.ChoosenSkin);
        Assert.Equal("skin2_skin_body", Host.Find("Body").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void CoinShop_OnePanelDescriptionsPricesBuyAndBack()
    {
        FreshStatics();
        // The price is set before Boot so the store has it at start-up. It is cleared once the
        // panel is open to show the button keeps its text. coins2 has no price and shows an empty
        // string.
        UnityPurchasing.LocalizedPrices["mrshot_coins1"] = "0,99 €";
        string folder = GameHost.Boot();
        GameHost.Click("MoneyBtn");
        // Pressing the button twice must still leave a single coin shop panel.
        GameHost.Click("MoneyBtn");
        Host.Run(1f);
        UnityPurchasing.LocalizedPrices.Clear();
        Assert.Single(Object.FindObjectsOfType<UI_IAPPanel>());
        Assert.Equal(new[] { "x 3000", "x 7000", "x 20000", "x 70000", "No ads" }, Enumerable.Range(1, 5).Select(k => Host.Find("Desc#" + k).GetComponent<Text>().text));
        Assert.Equal("0,99 €", GameHost.Text("BuyBtn_mrshot_coins1"));
        Assert.Equal("", GameHost.Text("BuyBtn_mrshot_coins2"));

        GameHost.Click("BuyBtn_mrshot_coins1");
        GameHost.Click("BuyBtn_mrshot_noads");
        Host.Run(1f);
        // This is 500 coins plus 3000 from coins1, shown with a space as the thousands separator.
        // The no-ads purchase is checked through adsDisabled_IAP after the reboot.
        Assert.Equal("3 500", GameHost.Text("MoneyText"));
        GameHost.Click("IAPBackBtn");
        Host.Run(1f);
        Assert.Null(Object.FindObjectOfType<UI_IAPPanel>());
        GameHost.NoErrors();

        GameHost.Boot(folder);
        Assert.Equal(3500, Data.money);
        Assert.True(Data.adsDisabled_IAP);
    }

    [Fact]
    public void Store_PurchaseCallbackCreditsKnownProductsOnly_FailureLogged()
    {
        FreshStatics();
        string folder = GameHost.Boot();
        IAPController iap = Object.FindObjectOfType<IAPController>();
        // Uppercase MRSHOT_COINS2 still credits 7000 coins (500 to 7500), so product ids match
        // regardless of case. An unknown id is answered Complete and logged, and it adds no coins.
        Assert.Equal(PurchaseProcessingResult.Complete, iap.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("MRSHOT_COINS2", ProductType.Consumable)))));
        Assert.Equal(PurchaseProcessingResult.Complete, iap.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("mrshot_gems", ProductType.Consumable)))));
        // BuyProduct with the unknown id logs the same message, which gives the count of 2 below.
        iap.BuyProduct("mrshot_gems");
        iap.OnPurchaseFailed(new Product(new ProductDefinition("mrshot_coins1", ProductType.Consumable)), PurchaseFailureReason.UserCancelled);
        Assert.Equal(2, Host.Log.Count(l => l.Contains("Unrecognized product: mrshot_gems")));
        Assert.Contains("PurchaseFailed. Product: mrshot_coins1 reason: UserCancelled", Host.Log);
        Assert.Equal(7500, Data.money);
        // The money survives a reboot without an explicit Save, so a credited purchase is written
        // at once.
        GameHost.Boot(folder);
        Assert.Equal(7500, Data.money);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, false)]
    [InlineData(RuntimePlatform.IPhonePlayer, true)]
    public void Store_RestoreOnlyOnApple(RuntimePlatform platform, bool tried)
    {
        FreshStatics();
        GameHost.Boot();
        // The platform is set after Boot, so RestorePurchases checks it when called. On iPhone it
        // tries a restore that reports False, and on Android it logs that restore isn't supported.
        Application.platform = platform;
        Object.FindObjectOfType<IAPController>().RestorePurchases();
        Assert.Equal(tried, Host.Log.Contains("Restore continuing: False"));
        Assert.Equal(!tried, Host.Log.Contains("Restore FAIL. Not supported platform"));
    }

    [Fact]
    public void Ads_RewardedRaisesWatched()
    {
        FreshStatics();
        GameHost.Boot(acceptConsent: true);
        Assert.Contains("AATKit Init consent=OBTAINED required=True", Host.Log);
        int watched = 0;
        System.Action onWatched = () => watched++;
        AdsController.OnRewardedAdWatched.Register(onWatched);
        // The handler is unregistered in finally so that the static event keeps no closure from
        // this test, even if an assertion fails.
        try
        {
            Assert.Equal(0, watched);
            // One rewarded ad raises the event exactly once and logs the resume event.
            AdsController.instance.ShowRewardedAd();
            Assert.Equal(1, watched);
            Assert.Contains("OnResumeAfterAd event: RewardedVideoAd", Host.Log);
        }
        finally { AdsController.OnRewardedAdWatched.Unregister(onWatched); }
        GameHost.NoErrors();
    }

    [Fact]
    public void Ads_NothingShownWithoutAd_OtherIncentiveOnlyLogged_ConsentReconfigures()
    {
        FreshStatics();
        GameHost.Boot();
        int watched = 0;
        System.Action onWatched = () => watched++;
        AdsController.OnRewardedAdWatched.Register(onWatched);
        try
        {
            AdsController ads = AdsController.instance;
            // Before InitializeAds, on a boot without acceptConsent, neither ad type reaches
            // AATKit's Show.
            ads.ShowInterstitialAd();
            ads.ShowRewardedAd();
            Assert.DoesNotContain(Host.Log, l => l.StartsWith("AATKit Show"));
            ads.InitializeAds();
            // An incentive for the fullscreen placement is only logged and does not raise the
            // rewarded event.
            ads.gameObject.SendMessage("OnUserEarnedIncentive", "FullscreenPlacement");
            Assert.Contains("OnUserEarnedIncentive: FullscreenPlacement", Host.Log);
            Assert.Equal(0, watched);
        }
        finally { AdsController.OnRewardedAdWatched.Unregister(onWatched); }
        // The log is cleared so that the earlier InitializeAds output is not compared below.
        Host.Log.Clear();
        Globals.instance.OnRodoConsentWithhold();
        // After OnRodoConsentWithhold, the first InitializeAds reconfigures with consent WITHHELD
        // and the second with OBTAINED.
        AdsController.instance.InitializeAds();
        AdsController.instance.InitializeAds();
        Assert.Equal(new[] { "AATKit Reconfigure consent=WITHHELD required=True", "AATKit Reconfigure consent=OBTAINED required=True" }, Host.Log.Where(l => l.StartsWith("AATKit")));
    }
}
