/*
 * Reads world definitions from an INI text resource, scanning sections World_1, World_2 and so on
 * in order, and returns one WorldData per section with its index as id.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldDataParser
{
	private const string DEFAULT_SECTION = "World_";
	private const string WORLD_NAME_KEY = "worldName";
	private const string COLOR_KEY = "worldColor";

	public static List<WorldData> ParseWorldData(string worldsDataFile)
	{
		var parser = new INIParser();
		var textAsset = Resources.Load<TextAsset>(worldsDataFile);
		var worldDataList = new List<WorldData>();

		parser.Open(textAsset);

		var worldIndex = 1;
		while (true)
		{
			var section = DEFAULT_SECTION + worldIndex.ToString();
			// Reading stops at the first missing section, so World_1, World_2 and World_4 give two
			// worlds. A section lacking worldName or worldColor also stops it, keeping the worlds
			// already read.
			if (parser.IsSectionExists(section))
			{
				if (IsWorldSectionCorrect(parser, section))
				{
					var worldData = ParseWorldData(parser, section, worldIndex);

					worldDataList.Add(worldData);
					worldIndex++;
				}
				else
				{
					Debug.Log("Section: " + section + "has corrupted keys, STOPPING");
					break;
				}
			}
			else { break; }
		}

		parser.Close();

		return worldDataList;
	}

	private static WorldData ParseWorldData(INIParser parser, string section, int worldId)
	{
		string worldName = parser.ReadValue(section, WORLD_NAME_KEY, "");
		string color = parser.ReadValue(section, COLOR_KEY, "");

		return new WorldData(worldId, worldName, color);
	}

	private static bool IsWorldSectionCorrect(INIParser parser, string section)
	{
		return parser.IsKeyExists(section, WORLD_NAME_KEY) && parser.IsKeyExists(section, COLOR_KEY);
	}
}
