/*
 * One bullet icon in the HUD row: it shows the full sprite from Awake and switches to the husk
 * sprite the first time it is used, later UseBullet calls doing nothing; IsGold is fixed by the
 * prefab.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UI_Bullet : MonoBehaviour {

    [SerializeField] private Sprite bulletSprite;
    [SerializeField] private Sprite bulletHuskSprite;
    private Image bulletImage;

    private bool _isUsed;
    public bool IsUsed {
        get { return _isUsed; }
        set { _isUsed = value; }
    }

    [SerializeField] private bool _isGold;
    public bool IsGold {
        get { return _isGold; }
    }

    private void Awake() {
        bulletImage = GetComponent<Image>();
        bulletImage.sprite = bulletSprite;
    }

    public void UseBullet() {
        if (IsUsed) {
            return;
        }
        bulletImage.sprite = bulletHuskSprite;
        IsUsed = true;
    }
}
