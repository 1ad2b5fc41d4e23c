using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks the win artwork for a star count. Counts 0, 1 and 2 get their own sprites, and every other
/// value shows the three-star sprite.
/// </summary>
public class UI_WinArtwork : MonoBehaviour
{
    [SerializeField]
    private Sprite noStarsSprite;
    [SerializeField]
    private Sprite oneStarSprite;
    [SerializeField]
    private Sprite twoStarsSprite;
    [SerializeField]
    private Sprite threeStarsSprite;

    [Header("Content")]
    [SerializeField]
    private Image artworkImage;

    public void UpdateArtworkForStars(int stars)
    {
        switch (stars)
        {
            case 0:
                artworkImage.sprite = noStarsSprite;
                break;
            case 1:
                artworkImage.sprite = oneStarSprite;
                break;
            case 2:
                artworkImage.sprite = twoStarsSprite;
                break;
            // Catches 3 and any out-of-range count, for example 5 or -1.
            default:
                artworkImage.sprite = threeStarsSprite;
                break;
        }
    }
}
