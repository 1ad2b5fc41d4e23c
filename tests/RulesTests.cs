/*
 * Pins down the rules for scoring, rewards, the hostage intro, bullets, the damage cooldown and ad
 * frequency. Each test either calls a static helper directly or drives a booted game through
 * GameHost and Host. Play, Shoot, Wall and Hearts come from PlayTests, and Host.Frame and Host.Run
 * step the game forward.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static PlayTests;

public class RulesTests
{
    /// <summary>
    /// For example, gold 2 with 2 bullets left and 3 lives gives 2 stars, while 2 bullets left with
    /// only 1 life gives 1 star.
    /// </summary>
    [Theory]
    [InlineData(2, 3, 3, 3)]
    [InlineData(2, 2, 3, 2)]
    [InlineData(0, 1, 3, 1)]
    [InlineData(0, 0, 3, 0)]
    [InlineData(0, 2, 1, 1)]
    public void StarsFromBulletsLeftAndLives(int gold, int bulletsLeft, int lives, int stars)
    {
        Assert.Equal(stars, StarsCalculator.CalculateStars(new LevelData(1, 1, 1, gold), bulletsLeft, lives));
    }

    /// <summary>
    /// Raising a level from 1 to 3 stars pays 200 coins, and replaying it at the same 2 stars pays
    /// nothing.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0)]
    [InlineData(1, 3, 200)]
    [InlineData(2, 2, 0)]
    public void CoinsOnlyForImprovedStars(int starsBefore, int stars, int coins)
    {
        Assert.Equal(coins, GameplayeHelper.GetWonMoney(starsBefore, stars));
    }

    [Fact]
    public void HostagePapersOnFirstEntryNotAfterItIsWon()
    {
        GameHost.Boot();
        GameProgress.instance.SetProgress(GameMode.Standard, 1, 3);
        LevelData first = GameplayeHelper.InitializeGameData(GameMode.Hostage, 1);
        Assert.True(GameplayeHelper.NeedShowPapers(first));
        // The same LevelData flips to false once Hostage level 1 is recorded, so the check reads
        // saved progress rather than the LevelData.
        GameProgress.instance.SetProgress(GameMode.Hostage, 1, 3);
        Assert.False(GameplayeHelper.NeedShowPapers(first));
    }

    [Theory]
    [InlineData(false, 20)]
    [InlineData(true, 3)]
    public void BulletEndsAtItsContactLimit(bool lastEnemyDead, int limit)
    {
        Play();
        GameObject bullet = Shoot(), wall = Wall();
        if (lastEnemyDead) Host.Trigger(Host.Find("Enemy1/Trigger"), bullet);
        // After limit-1 contacts the bullet is still alive, and the next contact removes it after
        // a frame. Unity's overloaded == makes the destroyed object compare equal to null.
        for (int i = 1; i < limit; i++) Host.Collide(bullet, wall);
        Host.Frame();
        Assert.True(bullet != null);
        Host.Collide(bullet, wall);
        Host.Frame();
        Assert.True(bullet == null);
    }

    /// <summary>
    /// A second explosion 0.98 s after the first costs nothing, but one at 1.02 s costs another
    /// heart.
    /// </summary>
    [Theory]
    [InlineData(0.98f, 2)]
    [InlineData(1.02f, 1)]
    public void OneSecondSafeTimeAfterLostLife(float after, int hearts)
    {
        Play();
        var explodable = Host.Find("Character").GetComponent<Explodable>();
        explodable.OnExplosion();
        Host.Run(after);
        explodable.OnExplosion();
        Assert.Equal(hearts, Hearts);
    }

    [Fact]
    public void InterstitialAfterTenGamesThenEveryFifthUnlessBoughtOff()
    {
        GameHost.Boot(acceptConsent: true);
        var shownAfter = Enumerable.Range(1, 25).Where(game =>
        {
            int shown = Player.displayedInterstitialAdsNumber;
            // Turning ads off before game 25 suppresses that slot, yet the game is still counted.
            if (game == 25) Player.adsDisabled_IAP = true;
            GameEndPermissions.ShowSpecialPanel();
            return Player.displayedInterstitialAdsNumber > shown;
        }).ToList();
        Assert.Equal(new[] { 10, 15, 20 }, shownAfter);
        Assert.Equal(3, Host.Log.Count(l => l == "AATKit Show FullscreenPlacement"));
        Assert.Equal(25, Player.completedGamesNumber);
    }
}
