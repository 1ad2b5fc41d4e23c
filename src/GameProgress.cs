/*
 * Singleton that builds the progress of the Standard and Hostage modes in Awake, each loading or
 * creating its own save file, and routes level completions to the right mode. For a mode that was
 * never added, GetProgress logs an error and the dictionary indexer then throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameProgress : Singleton<GameProgress>
{
    Dictionary<GameMode, GameModeProgress> gameModesProgress = new Dictionary<GameMode, GameModeProgress>();

	private void Awake()
	{
        gameModesProgress.Add(GameMode.Standard, GameModeProgress.Build(GameMode.Standard));
        gameModesProgress.Add(GameMode.Hostage, GameModeProgress.Build(GameMode.Hostage));
    }

    public GameModeProgress GetProgress(GameMode mode)
    {
        if(!gameModesProgress.ContainsKey(mode))
        {
            Debug.LogError("GAME MODE PROGRESS NO INITIALIZED: " + mode);
        }
        return gameModesProgress[mode];
    }

    public void SetProgress(GameMode mode, int level, int score)
    {
        GetProgress(mode).CompleteLvl(level, score);
    }
}
