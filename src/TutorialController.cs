/*
 * Shows a tutorial panel over a dimmed background. On Awake the background fades to 0.8 alpha in
 * 0.3 s while the panel slides from y -2000 to 0. The OK button plays a click, fades the
 * background out and slides the panel up to 2000, then destroys the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
    public Image backgroundImage;

    public Transform tutorialPanel;

    private void Awake()
    {
        // Setting the start values at once keeps the panel and background from showing in their
        // authored state before the first tween update.
        FadeBackgroundTween(0.0f);
        FadeInBackground();

        PanelTween(-2000.0f);
        AppearPanel();
    }

    public void OnOkButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        FadeOutBackground();
        DisappearPanel();
    }

    private void FadeInBackground()
    {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0.0f,
            "to", 0.8f,
            "onupdate", "FadeBackgroundTween",
            "time", 0.3f));
    }

    private void FadeOutBackground()
    {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0.8f,
            "to", 0.0f,
            "onupdate", "FadeBackgroundTween",
            "time", 0.3f));
    }

    private void FadeBackgroundTween(float alpha)
    {
        var color = backgroundImage.color;
        color.a = alpha;
        backgroundImage.color = color;
    }

    private void AppearPanel()
    {
        // easeOutBack overshoots 0 slightly before settling, giving the panel a small bounce.
        iTween.ValueTo(gameObject, iTween.Hash(
           "from", -2000.0f,
           "to", 0.0f,
           "onupdate", "PanelTween",
           "time", 0.4f,
           "easetype", iTween.EaseType.easeOutBack));
    }

    private void DisappearPanel()
    {
        iTween.ValueTo(gameObject, iTween.Hash(
           "from", 0.0f,
           "to", 2000.0f,
           "onupdate", "PanelTween",
           "time", 0.3f,
           "easetype", iTween.EaseType.easeInQuint,
           "oncomplete", "DestroyPanel"));
    }

    private void PanelTween(float value)
    {
        var tutorialPosition = tutorialPanel.localPosition;
        tutorialPosition.y = value;
        tutorialPanel.localPosition = tutorialPosition;
    }

    private void DestroyPanel()
    {
        Destroy(gameObject);
    }
}
