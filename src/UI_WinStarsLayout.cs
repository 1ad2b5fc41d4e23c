/*
 * Holds the win panel's stars and their hole images. The color setters tint every hole and every
 * star shadow, and ShowNext reveals the first star not yet visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_WinStarsLayout : MonoBehaviour
{
    [SerializeField]
    private List<UI_WinStar> layoutStars = new List<UI_WinStar>();

    [SerializeField]
    private List<Image> starsHoles = new List<Image>();

    private int visibleStars;

    public int VisibleStars
    {
        get
        {
            return visibleStars;
        }

        private set
        {
            visibleStars = value;
        }
    }

    public void SetStarHolesColors(Color color)
    {
        foreach (var image in starsHoles)
        {
            image.color = color;
        }
    }

    public void SetStarShadowsColors(Color color)
    {
        foreach (var image in layoutStars)
        {
            image.SetShadowColor(color);
        }
    }


    public void ShowNext()
    {
        // VisibleStars counts ShowNext calls up to the number of stars, so extra calls do nothing;
        // a fourth call with three stars, for example, returns here.
        if (VisibleStars >= layoutStars.Count)
            return;

        VisibleStars++;
        var star = layoutStars.Find(x => !x.Visible);

        if (star == null)
            return;

        star.ShowStar();
    }
}
