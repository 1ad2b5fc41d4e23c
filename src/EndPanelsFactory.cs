/*
 * Maps each lose reason to its serialized panel prefab and instantiates it, or instantiates the
 * win panel; GameController asks for these when a level ends.
 */
using UnityEngine;

public class EndPanelsFactory : MonoBehaviour {

    public enum LoseType {
        NoAmmo,
        NoLifes,
        HostageDead
    }

    [SerializeField] private UI_LosePanel losePanelNoAmmo;
    [SerializeField] private UI_LosePanel losePanelNoLifes;
    [SerializeField] private UI_LosePanel losePanelHostageDead;

    [SerializeField] private UI_WinPanel winPanel;

    /// <summary>
    /// Returns null without instantiating when the type falls to the default branch or its prefab
    /// field is unassigned.
    /// </summary>
    public UI_LosePanel CreateLosePanel(LoseType type) {
        UI_LosePanel panelPrefab = GetLosePanel(type);
        if (panelPrefab == null) {
            return null;
        }
        return Instantiate(panelPrefab);
    }

    public UI_WinPanel CreateWinPanel() {
        return Instantiate(winPanel);
    }

    private UI_LosePanel GetLosePanel(LoseType type) {
        switch (type) {
            case LoseType.NoAmmo:
                return losePanelNoAmmo;
            case LoseType.NoLifes:
                return losePanelNoLifes;
            case LoseType.HostageDead:
                return losePanelHostageDead;
            default:
                return null;
        }
    }

}
