/*
 * The win panel's star hole and shadow colours for a number of stars.
 */
using UnityEngine;

[System.Serializable]
public class StarColorData
{
    public int stars;
    public Color holeColor;
    public Color shadowColor;
}
