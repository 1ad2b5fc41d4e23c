/*
 * Serializable progress of one level, with its absolute id, best star count and lock flag kept as
 * public fields so JsonUtility saves them; the score constructor makes an unlocked entry, and the
 * flag constructor starts at zero stars.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelProgress
{
    public int absoluteLevelId;
    public int levelScore; // stars
    public bool isLocked;

    public LevelProgress(int absoluteLevelId, int levelScore)
    {
        this.absoluteLevelId = absoluteLevelId;
        this.levelScore = levelScore;
        this.isLocked = false;
    }

    public LevelProgress(int absoluteLevelId, bool isLocked)
    {
        this.absoluteLevelId = absoluteLevelId;
        this.levelScore = 0;
        this.isLocked = isLocked;
    }

    public void setUnlocked()
    {
        isLocked = false;
    }
}
