/*
 * Checks the defaults of a new data folder. It also checks that progress, coins and skins written
 * in one boot are read back by a second boot of the same folder, which GameHost.Boot returns.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SavedStateTests
{
    [Fact]
    public void AFreshDataFolderStartsAtLevelOneWith500CoinsSkinOneMusicAndSound()
    {
        GameHost.Boot();
        PlayerData data = UserPreferences.instance.playerData;
        Assert.Equal(500, data.money);
        Assert.Equal(1, data.skins.ChoosenSkin);
        Assert.Equal(1, data.skins.OwnedSkinsCount);
        Assert.True(data.music && data.sound);
        GameModeProgress progress = GameProgress.instance.GetProgress(GameMode.Standard);
        Assert.Equal(1, progress.LastUnlockedLevel().absoluteLevelId);
        Assert.True(progress.GetLevelStatus(2).isLocked);
    }

    [Fact]
    public void ProgressAndPlayerDataSurviveARestartInEncryptedFiles()
    {
        string folder = GameHost.Boot();
        GameProgress.instance.SetProgress(GameMode.Hostage, 1, 2);
        PlayerCurrency.AddMoney(250);
        UserPreferences.instance.playerData.skins.UnlockSkin(3);
        UserPreferences.instance.Save();

        GameHost.Boot(folder);
        // This is the 500 starting coins plus the 250 added.
        Assert.Equal(750, UserPreferences.instance.playerData.money);
        Assert.True(UserPreferences.instance.playerData.skins.IsOwned(3));
        GameModeProgress hostage = GameProgress.instance.GetProgress(GameMode.Hostage);
        // A 2-star Hostage level 1 result also unlocks level 2, while Standard mode stays at 0
        // stars.
        Assert.Equal(2, hostage.GetLevelStatus(1).levelScore);
        Assert.False(hostage.GetLevelStatus(2).isLocked);
        Assert.Equal(0, GameProgress.instance.GetProgress(GameMode.Standard).GetStarsInMode());
        // No saved file may contain these field names as text, so the data is not written as plain
        // readable fields.
        foreach (string file in Directory.GetFiles(folder))
        {
            string text = File.ReadAllText(file);
            Assert.DoesNotContain("money", text);
            Assert.DoesNotContain("levelScore", text);
        }
    }
}
