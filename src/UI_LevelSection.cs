/*
 * Header of one world's section in the level picker: keeps the world's id, name and color, shows
 * the name through LanguageController's GetStringWithNewLinesAndSpaces and tints the label with
 * the world color.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelSection : MonoBehaviour
{
    public Image sectionLabel;
    public Text sectionName;

    private int worldId;
    private string worldName;
    private Color32 worldColor;

    public void Initialize(int worldId, string worldName, Color32 worldColor)
    {
        this.worldId = worldId;
        this.worldName = worldName;
        this.worldColor = worldColor;

        InitializePanel();
    }

    private void InitializePanel()
    {
        sectionName.text = LanguageController.instance.GetStringWithNewLinesAndSpaces(worldName);
        sectionLabel.color = worldColor;
    }
}
