/*
 * Holds the level and world definitions of one game mode, parsed once in the constructor from two
 * resource files, and answers lookups by world id or absolute level id with linear searches over
 * those lists. Single-item lookups return null when nothing matches. GetWorldLevels returns a new
 * filtered list, while GetWorlds hands out the internal list itself, so changes made to it affect
 * this object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;


public class GameModeData
{
    public GameMode GameMode { get; private set; }
    List<LevelData> levelsData = new List<LevelData>();
    List<WorldData> worldsData = new List<WorldData>();

    public GameModeData(GameMode mode, string levelsDataFile, string worldsDataFile)
    {
        this.GameMode = mode;
        levelsData = LevelDataParser.ParseLevelData(levelsDataFile);
        worldsData = WorldDataParser.ParseWorldData(worldsDataFile);
    }

    // others
    public List<LevelData> GetWorldLevels(int worldId)
    {
        return levelsData.FindAll(x => x.worldId == worldId);
    }

    public WorldData GetWorld(int worldId)
    {
        return worldsData.Find(x => x.worldId == worldId);
    }

    public List<WorldData> GetWorlds()
    {
        return worldsData;
    }

    public WorldData GetLastWorld()
    {
        // Max throws when no worlds were parsed.
        int lastId = worldsData.Max(x => x.worldId);
        return GetWorldData(lastId);
    }

    WorldData GetWorldData(int worldId)
    {
        return worldsData.Find(x => x.worldId == worldId);
    }

    public LevelData GetLevel(int lvlId)
    {
        return levelsData.Find(item => item.absoluteLevelId == lvlId);
    }

    public string GetLevelsDetailsString()
    {
        StringBuilder builder = new StringBuilder();
        foreach (LevelData level in levelsData)
        {
            // The three ids are joined with no separator, so absolute 12, world 2, level 3 prints
            // as Lvl:1223.
            builder.Append("Lvl:" + level.absoluteLevelId + level.worldId + level.levelId + " Bullets:" + level.AllBullets + "(" + level.goldBulletCount + ")\n");
        }
        return builder.ToString();
    }

    public int OverallLevels { get { return levelsData.Count; } }
}
