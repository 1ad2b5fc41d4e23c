/*
 * Shrinks the panel to 85% on screens narrower than 9:16, such as 1080x2340 with ratio 0.46.
 */
using UnityEngine;

public class SkinsPanelScaler : MonoBehaviour
{
	public Transform panelToScale;

	private void Awake()
	{
		SetPanelScale();
	}

	private void SetPanelScale()
	{
		float ratio = 1f * Screen.width / Screen.height;
		float perfectAspect = 9f / 16f;

		if(ratio < perfectAspect)
		{
			panelToScale.localScale = Vector3.one * .85f;
		}
	}
}
