/*
 * Shop panel that fades in on Start and registers with BackManager. CreateIAPPanel returns a panel
 * already in the scene or instantiates the prefab from Resources, and the back action fades the
 * panel out.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_IAPPanel : MonoBehaviour, IBackAction
{
    private CanvasPanelAnimation _panelAnimation;

    private void Awake()
    {
        _panelAnimation = GetComponent<CanvasPanelAnimation>();
    }

    void Start()
    {
        _panelAnimation.FadeIn();
        BackManager.instance.RegisterObject(this);
    }

    public static UI_IAPPanel CreateIAPPanel()
    {
        UI_IAPPanel panel = FindObjectOfType<UI_IAPPanel>();
        if (panel == null)
		{
            panel = Instantiate(Resources.Load<UI_IAPPanel>("Prefabs/UI/UI_IAPPanel"));
        }
        return panel;
    }

	public void OnBackAction()
	{
        // Back presses made during an animation are ignored.
        if (!_panelAnimation.Interactable)
        {
            return;
        }

        AudioController.instance.Play("snd_button");
        _panelAnimation.FadeOut();
    }
}
