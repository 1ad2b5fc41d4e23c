/*
 * Spawns a level: the view Prefabs/Levels/<mode>/Level_<absoluteLevelId> from Resources.
 */
using UnityEngine;

namespace LevelsFactory
{
    public static class LevelsBuilder
    {
        private const string LEVELS_PATH = "Prefabs/Levels/";

        public static GameObject SpawnLevel(GameMode mode, int absoluteLevelId)
        {
            string path = LEVELS_PATH + mode + "/Level_" + absoluteLevelId;
            GameObject levelPrefab = Resources.Load<GameObject>(path);
            if (levelPrefab == null)
            {
                Debug.LogError("Level not found: " + path);
                return null;
            }
            return Object.Instantiate(levelPrefab);
        }
    }
}
