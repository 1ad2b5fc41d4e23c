/*
 * Asset holding one enemy atlas per world; world ids start at 1, so world 1 reads index 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

[CreateAssetMenu(fileName = "EnemyAtlasesList", menuName = "Enemies/Create EnemyAtlasesList", order = 2)]
public class EnemyAtlasesList : ScriptableObject
{
    public List<SpriteAtlas> enemyAtlases;

    public SpriteAtlas GetEnemySkinAtlasForWorld(int worldId)
    {
         return enemyAtlases[(worldId - 1)];
    }
}
