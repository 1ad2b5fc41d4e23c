/*
 * Shows the player's money and widens its panel to fit the number, refreshing whenever the
 * currency change event fires; OnDestroy unregisters the handler so a destroyed panel is not
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyPanelController : MonoBehaviour
{
    public Text moneyText;

    float baseWidth = 330;
    float widthPerCharacter = 32;

    void Awake()
    {
        PlayerCurrency.OnMoneyValueChanged.Register(UpdateMoneyIndicator);
        UpdateMoneyIndicator();
    }

    void OnDestroy()
    {
        PlayerCurrency.OnMoneyValueChanged.Unregister(UpdateMoneyIndicator);
    }

    void StretchPanel()
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        Vector2 sizeDelta = rectTransform.sizeDelta;

        // Width grows linearly: a six-character text gives 330 + 6 * 32 = 522.
        sizeDelta.x = baseWidth + moneyText.text.Length * widthPerCharacter;

        rectTransform.sizeDelta = sizeDelta;
    }

    public void OpenIAPPanel()
    {
        AudioController.instance.Play("snd_button");

        UI_IAPPanel.CreateIAPPanel();
    }

    public void UpdateMoneyIndicator()
    {
        int money = PlayerCurrency.Money;
        moneyText.text = StringFormater.NumberThousandSpaces(money);

        StretchPanel();
    }
}
