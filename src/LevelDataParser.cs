/*
 * Reads levels from an INI text resource whose sections are named Level_1, Level_2 and so on,
 * turning the section number into the level's absolute id. Parsing walks the numbers upward and
 * stops at the first missing section, or at the first section lacking any of the three keys, and
 * keeps the levels read before that point.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDataParser
{
    const string DEFAULT_SECTION_KEY = "Level_";

    const string WORLD_ID_KEY = "worldId";
    const string LEVEL_ID_KEY = "levelId";
    const string GOLD_BULLETS_KEY = "goldBullets";

    public static List<LevelData> ParseLevelData(string levelDataFilePath)
    {
        INIParser parser = new INIParser();

        TextAsset filetoload = Resources.Load<TextAsset>(levelDataFilePath);
        parser.Open(filetoload);

        List<LevelData> levelsParsed = new List<LevelData>();
        int absoluteId = 1;

        //find all levels in file
        while(true)
        {
            string sectionKey = DEFAULT_SECTION_KEY + absoluteId;

            // A gap ends the list: without Level_5, Level_6 and any later sections are never read.
            if (!parser.IsSectionExists(sectionKey)) break;
            if (!IsSectionCorrect(parser, sectionKey))
            {
                Debug.Log("Section: " + sectionKey + " has corrupted keys, STOPPING");
                break;
            }

            LevelData data = ParseLevelSection(parser, sectionKey, absoluteId);
            levelsParsed.Add(data);

            absoluteId++;
        }

        parser.Close();
        return levelsParsed;
    }

    private static LevelData ParseLevelSection(INIParser parser, string section, int absoluteId)
    {
        int worldId = parser.ReadValue(section, WORLD_ID_KEY, -1);
        int levelId = parser.ReadValue(section, LEVEL_ID_KEY, -1);
        int goldBullets = parser.ReadValue(section, GOLD_BULLETS_KEY, 0);

        return new LevelData(absoluteId, worldId, levelId, goldBullets);
    }

    private static bool IsSectionCorrect(INIParser parser, string section)
    {
        // All three keys must be present; their values are not checked here.
        return parser.IsKeyExists(section, WORLD_ID_KEY) && 
             parser.IsKeyExists(section, LEVEL_ID_KEY) &&
             parser.IsKeyExists(section, GOLD_BULLETS_KEY);
    }
}
