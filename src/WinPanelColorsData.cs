/*
 * Looks up the first color entry for a star count; List.Find returns the type's default when
 * nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class WinPanelColorsData : MonoBehaviour
{
    [SerializeField]
    private List<StarColorData> starsColors = new List<StarColorData>();

    public StarColorData GetColors(int stars)
    {
        return starsColors.Find(x => x.stars == stars);
    }
}
