/*
 * Holds the HUD parts, exit and restart buttons plus the lives and bullets rows, and turns the
 * restart and main-menu presses into GameActions events that GameController handles.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameRoomUIController : MonoBehaviour {

    [SerializeField] private Button exitButton;
    public Button ExitButton {
        get { return exitButton; }
        set { exitButton = value; }
    }

    [SerializeField] private Button restartButton;
    public Button RestartButton {
        get { return restartButton; }
        set { restartButton = value; }
    }

    [SerializeField] private UI_CharacterLifes lifes;
    public UI_CharacterLifes Lifes {
        get { return lifes; }
        set { lifes = value; }
    }

    [SerializeField] private UI_BulletsList bullets;
    public UI_BulletsList Bullets {
        get { return bullets; }
        set { bullets = value; }
    }

    /// <summary>
    /// Calls GameEndPermissions.ShowSpecialPanel before raising the restart event; the main-menu
    /// path does not.
    /// </summary>
    public void OnRestart() {
        GameEndPermissions.ShowSpecialPanel();
        AudioController.instance.Play("snd_button");
        GameActions.OnRestartLevel.Rise();
    }

    public void OnBackToMainMenu() {
        AudioController.instance.Play("snd_button");
        GameActions.OnBackToMenu.Rise();
    }
}
