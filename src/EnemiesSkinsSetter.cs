/*
 * Looks up the sprite atlas for a world and applies it to every EnemySkin present in the scene
 * when called.
 */
using UnityEngine;
using UnityEngine.U2D;

public class EnemiesSkinsSetter : MonoBehaviour {

    [SerializeField] private EnemyAtlasesList enemiesAtlases;

    public void SetEnemiesSkins(int worldId) {
        SpriteAtlas atlas = enemiesAtlases.GetEnemySkinAtlasForWorld(worldId);
        EnemySkin[] skins = FindObjectsOfType<EnemySkin>();
        foreach (EnemySkin skin in skins) {
            skin.SetSkin(atlas);
        }
    }

}
