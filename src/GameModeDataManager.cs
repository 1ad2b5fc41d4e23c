/*
 * Parses the Standard and Hostage mode data in Awake and returns the matching GameModeData by
 * mode; a call made before Awake, or one for any other mode, gets null.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameModeDataManager : Singleton<GameModeDataManager>
{
    List<GameModeData> gameModesData = new List<GameModeData>();

    private void Awake()
    {
        LoadGameModesData();
    }

    void LoadGameModesData()
    {
        // The two strings are resource names for the level and world INI files.
        GameModeData standardData = new GameModeData(GameMode.Standard, "LevelsData", "WorldsData");
        gameModesData.Add(standardData);

        GameModeData hostageData = new GameModeData(GameMode.Hostage, "LevelsHostagesData", "WorldsHostagesData");
        gameModesData.Add(hostageData);
    }

    public GameModeData GetGameModeData(GameMode mode)
    {
        return gameModesData.Find(x => x.GameMode == mode);
    }
}
