/*
 * Runs the options popup: it fades in a darkening overlay, pops the menu panel in, and sets the
 * sound and music buttons from saved preferences. Toggles update the button sprite, the stored
 * preference and the saved data, and the music toggle also sets background volume. Exiting, from
 * the close button or the back action, plays the reverse tweens and destroys the object when the
 * shrink finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsPanelController : MonoBehaviour, IBackAction
{
	bool IsMusicOn;
	bool IsSoundOn;

	public Sprite SoundON;
	public Sprite SoundOFF;

	public Sprite MusicON;
	public Sprite MusicOFF;

	Image darkenImage;
	Image soundImage;
	Image musicImage;
	RectTransform menuPanel;

	bool currentlyInExit;

	void Awake()
	{
		// Registering in Awake lets BackManager route the back action to OnBackAction, which
		// closes the panel.
		BackManager.instance.RegisterObject(this);
	}

	void Start()
	{
		darkenImage = transform.FindDeepChild("Darken").GetComponent<Image>();
		menuPanel = transform.FindDeepChild("OptionsMain").GetComponent<RectTransform>();
		musicImage = transform.FindDeepChild("MusicBtn").GetComponent<Image>();
		soundImage = transform.FindDeepChild("SoundBtn").GetComponent<Image>();

		// Starting at zero scale with a transparent overlay keeps the panel from showing at full
		// size before the tweens begin.
		menuPanel.transform.localScale = Vector3.zero;
		OnDarkenTween(0f);
		FadeIn();
		PopIn();

		SetupMusicAndSoundButtons();
	}

	void SetupMusicAndSoundButtons()
	{
		IsSoundOn = UserPreferences.instance.playerData.sound;

		if (IsSoundOn)
			soundImage.sprite = SoundON;
		else
			soundImage.sprite = SoundOFF;

		IsMusicOn = UserPreferences.instance.playerData.music;

		if (IsMusicOn)
			musicImage.sprite = MusicON;
		else
			musicImage.sprite = MusicOFF;
	}

	public void SoundOnOff()
	{
		// The click sound plays only in the branch that turns sound on.
		if (IsSoundOn)
		{
			soundImage.sprite = SoundOFF;
			IsSoundOn = !IsSoundOn;
			UserPreferences.instance.playerData.sound = false;
		}
		else
		{
			AudioController.instance.Play("snd_button");
			soundImage.sprite = SoundON;
			IsSoundOn = !IsSoundOn;
			UserPreferences.instance.playerData.sound = true;
		}

		UserPreferences.instance.Save();
	}

	public void MusicOnOff()
	{
		AudioController.instance.Play("snd_button");
		if (IsMusicOn)
		{
			musicImage.sprite = MusicOFF;
			IsMusicOn = !IsMusicOn;
			UserPreferences.instance.playerData.music = false;
            AudioController.instance.SetBackgroundVolume(0, 0f);
        }
		else
		{
			musicImage.sprite = MusicON;
			IsMusicOn = !IsMusicOn;
			UserPreferences.instance.playerData.music = true;
            AudioController.instance.SetBackgroundVolume(1f, 0f);
        }

        UserPreferences.instance.Save();
	}

	public void OnPrivatePolicyButton()
	{
		AudioController.instance.Play("snd_button");
		
		Instantiate(Resources.Load<GameObject>("RODO_Privacy_Menu"));
	}

	public void OnRateAppButton()
	{
		AudioController.instance.Play("snd_button");
		Application.OpenURL(Globals.instance.rateAppLink);
	}

	public void OnOptionExit()
	{
		// The flag blocks repeated exits while the closing tweens run; the object is destroyed
		// once PopOut completes.
		if (!currentlyInExit)
		{
			AudioController.instance.Play("snd_button");
			FadeOut();
			PopOut();
			currentlyInExit = true;
		}
	}

	void FadeIn()
	{
		// Overlay alpha tops out at 0.8, so the menu behind stays faintly visible.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 0.8f, "onupdate", "OnDarkenTween", "time", 0.2f));
	}

	void FadeOut()
	{
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.8f, "to", 0f, "onupdate", "OnDarkenTween", "time", 0.2f));
	}

	void PopIn()
	{
		// easeOutBack overshoots slightly past full scale before settling at 1.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "OnPoppingTween", "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
	}

	void PopOut()
	{
		// OnPanelPopOutCompleted is invoked by name when the shrink ends.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "onupdate", "OnPoppingTween", "time", 0.2f, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "OnPanelPopOutCompleted"));
	}

	void OnDarkenTween(float value)
	{
		Color tempColor = darkenImage.color;
		tempColor.a = value;
		darkenImage.color = tempColor;
	}

	void OnPoppingTween(float value)
	{
		// Only x and y are scaled; z keeps its value.
		Vector3 tempScale = menuPanel.transform.localScale;
		tempScale.x = value;
		tempScale.y = value;
		menuPanel.transform.localScale = tempScale;
	}

	void OnPanelPopOutCompleted()
	{
		Destroy(gameObject);
	}

	public void OnBackAction()
	{
		OnOptionExit();
	}
}
