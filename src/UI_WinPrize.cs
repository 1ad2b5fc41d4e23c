/*
 * Writes the money amount and rebuilds the layout at once, so its size fits the new text this
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WinPrize : MonoBehaviour
{
    [SerializeField]
    private Text prizeText;

    public void SetMoney(int money)
    {
        prizeText.text = money.ToString();
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }
}
