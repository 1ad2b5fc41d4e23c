/*
 * Sets the CanvasScaler to match width or height depending on whether the screen is wider than a
 * 9:16 portrait frame; inverseScale swaps the two choices.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class CanvasScalerMatchToAspectRation : MonoBehaviour
{
    public bool inverseScale;

    void Awake()
    {
        CalculateAndSetAspectRatio();
    }

    public void CalculateAndSetAspectRatio()
    {
        float perfectAspect = 9f / 16f;

        float ratio = 1f * Screen.width / Screen.height;

        if (!inverseScale)
        {
            Scale(perfectAspect, ratio);
        }
        else
        {
            InverseScale(perfectAspect, ratio);
        }
    }

    private void Scale(float perfectAspect, float ratio)
    {
        // matchWidthOrHeight 1 matches height and 0 matches width. A 1536x2048 screen has ratio
        // 0.75, above 0.5625, so it matches height, while a 1080x2340 screen matches width.
        if (ratio > perfectAspect)
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
        }
        else
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
    }

    private void InverseScale(float perfectAspect, float ratio)
    {
        if (ratio > perfectAspect)
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        else
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
        }
    }
}
