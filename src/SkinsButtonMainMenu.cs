/*
 * Shows owned versus total skins on the menu button, for example "3/12", and opens the skins panel
 * from Resources when pressed; SetSkinsCounter can be called again to refresh the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinsButtonMainMenu : MonoBehaviour
{
    public Text skinsCount;

    void Awake()
    {
        SetSkinsCounter();
    }

    public void SetSkinsCounter()
    {
        var ownedSkins = UserPreferences.instance.playerData.skins.OwnedSkinsCount;
        var allSkins = SkinsManager.instance.GetAllSkinsCount();

        skinsCount.text = ownedSkins.ToString() + "/" + allSkins.ToString();
    }

    public void OnSkinsButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        Instantiate(Resources.Load("Prefabs/UI/SkinsPanel/SkinsPanel"));
    }
}
