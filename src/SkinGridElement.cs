/*
 * One cell of the skin shop grid. SetSkinData fills price and preview from a SkinData, then
 * SetSkinUsageData picks the look from the player's data: in use, owned or locked. A press on an
 * owned cell makes it the chosen skin and saves it, while a press on a locked one only marks it
 * selected and shows the buy button; either way the owning SkinsPanelController is told to refresh
 * the other cells and the preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinGridElement : MonoBehaviour
{
    [Header("Sprites")]
    public Sprite lockedPanelSprite;
    public Sprite lockedSelectedPanelSprite;
    public Sprite ownedPanelSprite;
    [Header("Text colors")]
    public Color lockedSkinPriceColor;
    public Color lockedSelectedSkinPriceColor;

    [Header("Members")]
    public Image panelImage;
    public Image skinImage;
    public GameObject ownedSkinMarkBackground;
    public GameObject ownedSkinMark;
    public GameObject skinPriceContainer;
    public Text dollarSign;
    public Text skinPriceText;
    [HideInInspector]
    public SkinGridElementState state;

    private SkinData skinData;
    private SkinsPanelController skinsPanelController;

    public SkinsPanelController SkinsPanelController { get => skinsPanelController; set => skinsPanelController = value; }
    /// <summary>
    /// Throws if read before SetSkinData, since skinData is still null.
    /// </summary>
    public int Id => skinData.id;
    public SkinData SkinData { get => skinData; set => skinData = value; }

    public void SetSkinData(SkinData skinData)
    {
        this.skinData = skinData;
        SetPrice(skinData.price);
        SetSkinPreviewImage(skinData.skinId);
    }

    public void SetSkinUsageData(bool isOwned, bool isChoosen)
    {
        // Chosen wins over owned, so the selected skin always shows the in-use mark.
        if (isChoosen)
        {
            SetAsInUseSkin();
        }
        else if (isOwned)
        {
            SetAsOwnedSkin();
        }
        else
        {
            SetAsLockedSkin();
        }
    }
    private void SetPrice(int price)
    {
        skinPriceText.text = price.ToString();
    }

    private void SetSkinPreviewImage(string skinId)
    {
        // For example a skinId of "red" loads the sprite named "red_skin_shop" from Resources.
        string playerSkinName = skinId + "_skin_shop";
        skinImage.sprite = Resources.Load<Sprite>(playerSkinName);
    }

    public void SetAsLockedSkin()
    {
        state = SkinGridElementState.Locked;
        panelImage.sprite = lockedPanelSprite;
        ownedSkinMarkBackground.SetActive(false);
        skinPriceContainer.SetActive(true);
        dollarSign.color = lockedSkinPriceColor;
        skinPriceText.color = lockedSkinPriceColor;
    }

    public void SetAsLockedSelectedSkin()
    {
        state = SkinGridElementState.LockedSelected;
        panelImage.sprite = lockedSelectedPanelSprite;
        ownedSkinMarkBackground.SetActive(false);
        skinPriceContainer.SetActive(true);
        dollarSign.color = lockedSelectedSkinPriceColor;
        skinPriceText.color = lockedSelectedSkinPriceColor;
    }

    public void SetAsOwnedSkin()
    {
        state = SkinGridElementState.Owned;
        panelImage.sprite = ownedPanelSprite;
        skinPriceContainer.SetActive(false);
        ownedSkinMarkBackground.SetActive(true);
        ownedSkinMark.SetActive(false);
    }

    /// <summary>
    /// Besides changing the look, this writes the choice to player data, saves, and refreshes the
    /// main menu preview, so SetSkinUsageData on the chosen cell also triggers a save.
    /// </summary>
    public void SetAsInUseSkin()
    {
        state = SkinGridElementState.InUse;
        UserPreferences.instance.playerData.skins.SetSkin(Id);
        UserPreferences.instance.Save();
        FindObjectOfType<MainMenuController>().SetSkinPreview();
        panelImage.sprite = ownedPanelSprite;
        skinPriceContainer.SetActive(false);
        ownedSkinMarkBackground.SetActive(true);
        ownedSkinMark.SetActive(true);
    }

    public void OnButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        
        // Pressing the cell already in use repeats the selection and the save.
        if (state == SkinGridElementState.Owned || state == SkinGridElementState.InUse)
        {
            SetAsInUseSkin();
            SkinsPanelController.UpdateOwnedSkins(Id);
            SkinsPanelController.UpdateLockedSkins(Id);
            SkinsPanelController.SetBuySkinButtonVisibility(false);
        }
        else if (state == SkinGridElementState.Locked)
        {
            SetAsLockedSelectedSkin();
            SkinsPanelController.UpdateLockedSkins(Id);
            SkinsPanelController.SetBuySkinButtonVisibility(true);
        }

        // A LockedSelected cell matches neither branch, so pressing it again only refreshes the
        // preview.
        SkinsPanelController.SetSkinPreviewPanelWithData(SkinData);
    }
}
