/*
 * Opens the assigned options panel prefab, and does nothing when none is assigned.
 */
using UnityEngine;

public class UI_OptionsButton : MonoBehaviour
{
	[SerializeField] GameObject optionsPanelPrefab;

	public void OpenOptionsPanel()
	{
		if (optionsPanelPrefab != null)
			Instantiate(optionsPanelPrefab);
	}
}
