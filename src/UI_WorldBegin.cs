/*
 * The "papers" shown before a world's first level: the world's artwork and its bad guy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WorldBegin : MonoBehaviour
{
    public Image worldArtwork;
    public Image badGuyArtwork;

    public void InitializePanel(int worldId)
    {
        worldArtwork.sprite = ArtworksHelper.GetArtwork(worldId);
        badGuyArtwork.sprite = ArtworksHelper.GetBadGuyArtwork(worldId);
    }
}
