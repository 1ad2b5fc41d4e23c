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
            // Standard mode, level 12 loads Prefabs/Levels/Standard/Level_12. A missing prefab
            // makes Resources.Load return null, and Instantiate then throws.
            return Object.Instantiate(Resources.Load<GameObject>(LEVELS_PATH + mode + "/Level_" + absoluteLevelId));
        }
    }
}
