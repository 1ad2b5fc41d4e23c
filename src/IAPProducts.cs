/*
 * Two shop product kinds: a consumable coin pack whose Consume adds its coin count to the player's
 * money on every call, and a non-consumable whose Consume turns ads off in player data.
 */
using UnityEngine;
using UnityEngine.Purchasing;

// In-game currency, in this case coins
public class IAPCoinsProduct : IAPProductBase, IAPProductDescription
{
    private int coins;
    public IAPCoinsProduct(string id, int coins) : base(id)
    {
        this.coins = coins;
    }

    public override ProductType ProductType { get { return ProductType.Consumable; } }

    public override void Consume()
    {
        PlayerCurrency.AddMoney(coins);
    }

    public string Description()
    {
        return "x " + coins.ToString();
    }
}

public class IAPNoAdsProduct : IAPProductBase
{
    public IAPNoAdsProduct(string id) : base(id)
    {
    }

    public override ProductType ProductType { get { return ProductType.NonConsumable; } }

    public override void Consume()
    {
        // Only the in-memory flag is set; saving is left to the caller.
        UserPreferences.instance.playerData.adsDisabled_IAP = true;
    }
}
