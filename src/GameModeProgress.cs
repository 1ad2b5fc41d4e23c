/*
 * Keeps one game mode's level progress as a list of LevelProgress entries, stored as JSON in an
 * encrypted file whose name holds the mode's enum value. Build runs the private constructor, which
 * loads that file if it exists and otherwise starts a fresh list with level 1 unlocked and saves
 * it. CompleteLvl raises the level's best score, unlocks the next absolute id and rewrites the
 * whole file. GetLevelStatus adds a locked entry for any unknown id, so reading can grow the list,
 * and such entries are written on the next save.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameModeProgress
{
    private const string RAW_PROGRESS_FILE = "pgrs_";
    private const string PROGRESS_FILE_EXTENSION = ".bin";

    GameMode gameMode;
    public GameMode GameMode { get { return gameMode; } set { gameMode = value; } }

    List<LevelProgress> levelsCompleted = new List<LevelProgress>();


    #region file name
    private string PROGRESS_FILE
    {
        // An enum value of 1 gives pgrs_1.bin.
        get { return RAW_PROGRESS_FILE + (int)gameMode + PROGRESS_FILE_EXTENSION; }
    }
    #endregion

    private GameModeProgress (GameMode mode)
    {
        gameMode = mode;
        InitializeGameModeProgress();
    }

    private void InitializeGameModeProgress()
    {
        if(IsProgressSerialized)
        {
            LoadProgress();
            return;
        }

        CreateDefaultProgress();
    }

    public void CompleteLvl(int absoluteLevelId, int stars)
    {
        SetLevelScore(absoluteLevelId, stars);
        // The next id is unlocked even after the last level, which only adds one more entry.
        UnlockLevel(absoluteLevelId + 1);
        SaveProgress();
    }

    private void SetLevelScore(int levelId, int score)
    {
        LevelProgress lvl = GetLevelStatus(levelId);
        // Only a higher score is kept, so replaying a 3-star level for 2 stars leaves 3.
        if (lvl.levelScore < score)
        {
            lvl.levelScore = score;
        }
    }

    private void UnlockLevel(int levelId)
    {
        LevelProgress lvl = GetLevelStatus(levelId);
        lvl.isLocked = false;
    }

    public LevelProgress GetLevelStatus(int levelId)
    {
        LevelProgress lvl = levelsCompleted.Find(x => x.absoluteLevelId == levelId);

        // If is null, it is created as locked
        if (lvl == null)
        {
            lvl = new LevelProgress(levelId, true);
            levelsCompleted.Add(lvl);
        }

        return lvl;
    }

    public LevelProgress LastUnlockedLevel()
    {
        LevelProgress lastUnlocked = null;

        foreach (var lvl in levelsCompleted)
        {
            // The first entry is taken whether it is locked or not; after it, only unlocked
            // entries with a higher id replace it. An empty list returns null.
            if (lastUnlocked == null || (!lvl.isLocked && lvl.absoluteLevelId > lastUnlocked.absoluteLevelId))
            {
                lastUnlocked = lvl;
            }
        }

        return lastUnlocked;
    }

    void SaveProgress()
    {
        LvlStatusListSerializable serializableList = new LvlStatusListSerializable(levelsCompleted);
        EncryptedFile.WriteFile(PROGRESS_FILE, JsonUtility.ToJson(serializableList));
    }

    void LoadProgress()
    {
        if(!IsProgressSerialized)
		{
            return;
		}

        LvlStatusListSerializable loaded = JsonUtility.FromJson<LvlStatusListSerializable>(EncryptedFile.ReadFile(PROGRESS_FILE));
        // If the file holds no list, the in-memory list stays empty.
        if(loaded.LevelsCompleted != null)
        {
            levelsCompleted = loaded.LevelsCompleted;
            loaded.LevelsCompleted = null;
        }
    }

    private void CreateDefaultProgress()
    {
        levelsCompleted.Clear();
        UnlockLevel(1);
        SaveProgress();
    }

    public int GetStarsInMode()
    {
        int stars = 0;
        foreach (var lvl in levelsCompleted)
        {
            stars += lvl.levelScore;
        }

        return stars;
    }

    bool IsProgressSerialized  { get { return EncryptedFile.FileExists(PROGRESS_FILE); } }

    public static GameModeProgress Build(GameMode mode)
    {
        return new GameModeProgress(mode);
    }
}
