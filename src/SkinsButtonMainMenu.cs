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
        var ownedSkins = Singleton<UserPreferences>.instance.playerData.skins.OwnedSkinsCount;
        var allSkins = Singleton<SkinsManager>.instance.GetAllSkinsCount();

        skinsCount.text = ownedSkins.ToString() + "/" + allSkins.ToString();
    }

    public void OnSkinsButtonPressed()
    {
        Singleton<AudioController>.instance.Play("snd_button");
        Instantiate(Resources.Load("Prefabs/UI/SkinsPanel/SkinsPanel"));
    }
}
