/*
 * Lose screen. Awake pauses the game by setting the time scale to zero, and Start fades the panel
 * in. Revive spends REVIVE_PRIZE money, saves, raises OnReviveUsed and fades out, or opens the
 * purchase panel when there is not enough money. The menu and restart buttons restore the time
 * scale before raising their events, and OnDestroy restores it again.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasPanelAnimation))]
public class UI_LosePanel : MonoBehaviour
{
    CanvasPanelAnimation panelAnimation;

    private void Awake()
    {
        panelAnimation = GetComponent<CanvasPanelAnimation>();
        TimeManager.SetTimeScale(0);
    }

    void Start()
    {
        panelAnimation.FadeIn();
    }

    public void OnReviveButtonPressed()
    {
        AudioController.instance.Play("snd_button");

        // Presses while the panel is not interactable are ignored, but the click sound has already
        // played.
        if (!panelAnimation.Interactable)
            return;

        if (PlayerCurrency.Money >= GameData.REVIVE_PRIZE)
        {
            PlayerCurrency.ConsumeMoney(GameData.REVIVE_PRIZE);
            UserPreferences.instance.Save();
            GameActions.OnReviveUsed.Rise();
            panelAnimation.FadeOut();
        }
        else
        {
            UI_IAPPanel.CreateIAPPanel();
        }
    }

    public void OnBackToMenuButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        
        TimeManager.ResetTimeScale();
        GameActions.OnBackToMenu.Rise();
    }

    public void OnRestartButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        
        TimeManager.ResetTimeScale();
        GameActions.OnRestartLevel.Rise();
    }
    
    private void OnDestroy()
    {
        TimeManager.ResetTimeScale();
    }
}
