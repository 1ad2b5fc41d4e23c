/// <summary>
/// Static helpers for level flow: storing a new SinglePlayerGameData in Globals, finding the next
/// level by absolute id plus one, working out money from stars, and deciding whether a world's
/// intro papers show. Money is paid only for stars improved on: GetWonMoney returns the difference
/// between the per-star amounts of the new and previous counts.
/// </summary>
public class GameplayeHelper {

    public static LevelData GetNextLevel(SinglePlayerGameData currentData) {
        GameModeData modeData = GameModeDataManager.instance.GetGameModeData(currentData.Mode);
        return modeData.GetLevel(currentData.LevelData.absoluteLevelId + 1);
    }

    public static void InitializeGameData(GameMode mode, LevelData levelData) {
        Globals.instance.gameData = new SinglePlayerGameData(mode, levelData);
    }

    public static LevelData InitializeGameData(GameMode mode, int absoluteLevelID) {
        LevelData data = GameModeDataManager.instance.GetGameModeData(mode).GetLevel(absoluteLevelID);
        InitializeGameData(mode, data);
        return data;
    }

    #region Gift Money Calculations

    public static int GetMoneyForStars(int stars) {
        switch (stars) {
            case 1:
                return GameData.ONE_STAR_MONEY;
            case 2:
                return GameData.TWO_STARS_MONEY;
            case 3:
                return GameData.THREE_STARS_MONEY;
            default:
                return GameData.ZERO_STARS_MONEY;
        }
    }

    /// <summary>
    /// Old 1 star and new 3 stars gives 300 - 100 = 200; old 3 and new 2 gives 0, since oldStars
    /// &gt;= currentStars.
    /// </summary>
    public static int GetWonMoney(int oldStars, int currentStars) {
        if (oldStars == 0 && currentStars == 0) {
            return GetMoneyForStars(0);
        }

        if (oldStars >= currentStars) {
            return 0;
        }

        int moneyOldStars = GetMoneyForStars(oldStars);
        return GetMoneyForStars(currentStars) - moneyOldStars;
    }

    #endregion

    public static bool NeedShowPapers(LevelData data) {
        return data.IsFirstLevel && IsFirstEnter(data);
    }

    /// <summary>
    /// True when the level has no record or no score yet, or the level after it is missing or
    /// locked; the mode comes from Globals rather than from the level.
    /// </summary>
    public static bool IsFirstEnter(LevelData unlockedLevel) {
        GameModeProgress modeProgress = GameProgress.instance.GetProgress(Globals.instance.gameData.Mode);
        LevelProgress levelProgress = modeProgress.GetLevelStatus(unlockedLevel.absoluteLevelId);
        LevelProgress nextLevelProgress = modeProgress.GetLevelStatus(unlockedLevel.absoluteLevelId + 1);
        return levelProgress == null || levelProgress.levelScore == 0 || nextLevelProgress == null || nextLevelProgress.isLocked;
    }
}
