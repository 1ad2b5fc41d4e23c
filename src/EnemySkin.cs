/*
 * Replaces each listed renderer's sprite with the sprite of the same name from the given atlas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class EnemySkin : MonoBehaviour
{
    public List<SpriteRenderer> skinParts;

    public void SetSkin(SpriteAtlas atlas)
    {
        foreach (var p in skinParts)
            p.sprite = atlas.GetSprite(p.sprite.name);
    }
}
