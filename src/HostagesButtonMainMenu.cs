using UnityEngine;
using UnityEngine.UI;

public class HostagesButtonMainMenu : MonoBehaviour
{
	public GameObject lockedPanel;

	public Text lockedProgress;
	public Text modeProgress;

	void Awake()
	{
		CheckIfModeIsUnlocked();
		SetProgress();
	}

	void CheckIfModeIsUnlocked()
	{
		int stars = Singleton<GameProgress>.instance.GetProgress(GameMode.Standard).GetStarsInMode();
		if(stars >= Singleton<Globals>.instance.starsToUnlockHostages)
		{
			lockedPanel.SetActive(false);
			return;
		}

		lockedProgress.text = stars.ToString() + "/" + Singleton<Globals>.instance.starsToUnlockHostages;
	}

	void SetProgress()
	{
		int maxStarsInMode = Singleton<GameModeDataManager>.instance.GetGameModeData(GameMode.Hostage).OverallLevels * 3;
		int starsInMode = Singleton<GameProgress>.instance.GetProgress(GameMode.Hostage).GetStarsInMode();

		modeProgress.text = starsInMode.ToString() + "/" + maxStarsInMode;
	}
}
