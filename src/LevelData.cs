/*
 * Describes one level by its unique absolute id, world, position within the world and gold bullet
 * count; the total bullets add the fixed normal count from GameData.
 */
using UnityEngine;

public class LevelData
{
    public int absoluteLevelId;//unique
    public int worldId;
    public int levelId;
    public int goldBulletCount;
    public int AllBullets { get { return goldBulletCount + GameData.NORMAL_BULLETS; } }
    public bool IsFirstLevel { get { return levelId == 1; } }

    public LevelData(int absoluteLevelId, int worldId, int levelId, int goldBulletCount)
    {
        this.absoluteLevelId = absoluteLevelId;
        this.worldId = worldId;
        this.levelId = levelId;
        this.goldBulletCount = goldBulletCount;
    }
}
