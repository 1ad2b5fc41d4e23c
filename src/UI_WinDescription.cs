/*
 * Shows a localized text looked up by star count; 2 stars, for example, uses the key
 * "WinPanel_Stars2".
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WinDescription : MonoBehaviour
{
    [SerializeField]
    private Text descriptionText;

    public void SetWinDescription(int stars)
    {
        var key = "WinPanel_Stars" + stars;
        descriptionText.text = LanguageController.instance.GetStringWithSpaces(key);
    }
}
