/*
 * Animates a modal panel in with iTween: in Awake the background starts transparent and fades to
 * 0.8 alpha over 0.3 s while the panel slides from y = -2000 to 0 with an overshooting ease over
 * 0.4 s. Button presses only forward to the two UnityAction callbacks set by the creating code,
 * skipping any left unassigned. iTween reaches FadeBackgroundTween and PanelTween by their method
 * names with each interpolated value, so renaming either breaks the animation.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HostagesModeUnlockedPanelController : MonoBehaviour {
    public Image backgroundImage;
    public Transform tutorialPanel;

    public UnityAction OnSaveHostagesButtonPressedAction;
    public UnityAction OnCloseButtonPressedAction;

    private void Awake() {
        // Applies the start values at once, so the panel sits at -2000 and the background is
        // transparent before the first tween update.
        FadeBackgroundTween(0f);
        FadeInBackground();
        PanelTween(-2000f);
        AppearPanel();
    }

    public void OnSaveHostagesButtonPressed() {
        if (OnSaveHostagesButtonPressedAction != null) {
            OnSaveHostagesButtonPressedAction();
        }
    }

    public void OnCloseButtonPressed() {
        if (OnCloseButtonPressedAction != null) {
            OnCloseButtonPressedAction();
        }
    }

    private void FadeInBackground() {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0f, 
            "to", 0.8f, 
            "onupdate", "FadeBackgroundTween", 
            "time", 0.3f));
    }

    private void FadeOutBackground() {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0.8f,
            "to", 0f,
            "onupdate", "FadeBackgroundTween",
            "time", 0.3f));
    }

    private void FadeBackgroundTween(float alpha) {
        Color imageColor = backgroundImage.color;
        imageColor.a = alpha;
        backgroundImage.color = imageColor;
    }

    private void AppearPanel() {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", -2000f, 
            "to", 0f, 
            "onupdate", "PanelTween", 
            "time", 0.4f, 
            "easetype", iTween.EaseType.easeOutBack));
    }

    private void DisappearPanel() {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0f,
            "to", 2000f,
            "onupdate", "PanelTween",
            "time", 0.3f,
            "easetype", iTween.EaseType.easeInQuint,
            "oncomplete", "DestroyPanel"));
    }

    private void PanelTween(float value) {
        Vector3 position = tutorialPanel.localPosition;
        position.y = value;
        tutorialPanel.localPosition = position;
    }

    private void DestroyPanel() {
        Destroy(gameObject);
    }

}
