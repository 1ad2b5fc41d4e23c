/*
 * Sets up the Hostage mode button: it hides the lock overlay once Standard-mode stars reach the
 * unlock threshold, otherwise shows progress toward it, and in both cases shows stars earned in
 * Hostage mode.
 */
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
		int stars = GameProgress.instance.GetProgress(GameMode.Standard).GetStarsInMode();
		if(stars >= Globals.instance.starsToUnlockHostages)
		{
			lockedPanel.SetActive(false);
			return;
		}

		// Reached only while locked, giving text such as "42/100".
		lockedProgress.text = stars.ToString() + "/" + Globals.instance.starsToUnlockHostages;
	}

	void SetProgress()
	{
		// Three stars per level, so 20 levels give a maximum of 60.
		int maxStarsInMode = GameModeDataManager.instance.GetGameModeData(GameMode.Hostage).OverallLevels * 3;
		int starsInMode = GameProgress.instance.GetProgress(GameMode.Hostage).GetStarsInMode();

		modeProgress.text = starsInMode.ToString() + "/" + maxStarsInMode;
	}
}
