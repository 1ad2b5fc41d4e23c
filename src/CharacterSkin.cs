/*
 * On Awake, loads the body and arm sprites from Resources by joining the current skin id with a
 * fixed suffix. For example, skin id "a" loads "a_skin_body" and "a_skin_arm_gun".
 */
using UnityEngine;

public class CharacterSkin : MonoBehaviour {

    private const string bodyImageSuffix = "_skin_body";
    private const string armImageSuffix = "_skin_arm_gun";

    public SpriteRenderer bodySpriteRenderer;
    public SpriteRenderer armSpriteRenderer;

    void Awake()
    {
        SetCurrentSkin();
    }

    void SetCurrentSkin()
    {
        var currentSkin = SkinsManager.instance.GetCurrentSkinData();
        bodySpriteRenderer.sprite = Resources.Load<Sprite>(currentSkin.skinId + bodyImageSuffix);
        armSpriteRenderer.sprite = Resources.Load<Sprite>(currentSkin.skinId + armImageSuffix);
    }
}
