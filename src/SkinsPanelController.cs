/*
 * Drives the skins shop panel. Awake registers it with BackManager, slides the panel in, builds
 * one grid element per skin with owned and chosen flags from saved player data, and previews the
 * current skin. Grid elements call back to demote other in-use or locked-selected elements, and
 * buying spends money, unlocks, selects and saves the skin. Closing or the back key slides the
 * panel out and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinsPanelController : MonoBehaviour,IBackAction 
{
	private const string bodyImageSuffix = "_skin_body";
	private const string armImageSuffix = "_skin_arm_gun";

	public RectTransform maskTransform, headerTransform;
	private float maskTargetPosition, maskStartPosition, headerTransformOffsetToMask;
	public Transform skinsElementsOrigin;
	private List<SkinGridElement> skinGridElements;

	public GameObject buySkinButton;
	public Text skinNameText;
	public Image bodySkinImage, armSkinImage;
	public Text skinsCounter;

	private void Awake()
	{
		BackManager.instance.RegisterObject(this);
		
		// The mask's authored top offset is the end point of the slide-in, and the header's
		// authored y is kept as its fixed offset from the mask; both are read before PanelTween(0)
		// moves them.
		maskTargetPosition = maskTransform.offsetMax.y;
		maskStartPosition = -2000;
		headerTransformOffsetToMask = headerTransform.anchoredPosition.y;

		PanelTween(0);
		AppearPanel();
		InitializePanelWithSkinsData();

		SetBuySkinButtonVisibility(false);
		SetSkinPreviewPanelWithData(SkinsManager.instance.GetCurrentSkinData());

		SetSkinsCounter();
	}

	private void InitializePanelWithSkinsData()
	{
		skinGridElements = new List<SkinGridElement>();
		GameObject baseSkinGridElement = Resources.Load("Prefabs/UI/SkinsPanel/SkinGridElement") as GameObject;

		foreach (var skinData in SkinsManager.instance.GetAllSkinsData())
		{
			SkinGridElement skinGridElement = Instantiate(baseSkinGridElement, skinsElementsOrigin).GetComponent<SkinGridElement>();
			skinGridElement.SetSkinData(skinData);
			skinGridElement.SetSkinUsageData(
				UserPreferences.instance.playerData.skins.IsOwned(skinData.id),
				UserPreferences.instance.playerData.skins.IsChoosen(skinData.id)
			);
			skinGridElement.SkinsPanelController = this;
			skinGridElements.Add(skinGridElement);
		}
	}

	/// <summary>
	/// Leaves only pressedSkinId in use by turning every other InUse element back to owned.
	/// </summary>
	public void UpdateOwnedSkins(int pressedSkinId)
	{
		foreach (var gridElement in skinGridElements)
		{
			if(gridElement.Id != pressedSkinId && gridElement.state == SkinGridElementState.InUse)
			{
				gridElement.SetAsOwnedSkin();
			}
		}
	}

	/// <summary>
	/// Likewise clears the locked-selected mark from every element except pressedSkinId.
	/// </summary>
	public void UpdateLockedSkins(int pressedSkinId)
	{
		foreach (var gridElement in skinGridElements)
		{
			if (gridElement.Id != pressedSkinId && gridElement.state == SkinGridElementState.LockedSelected)
			{
				gridElement.SetAsLockedSkin();
			}
		}
	}

	public void OnCloseButtonPressed()
	{
		AudioController.instance.Play("snd_button");
		DisappearPanel();
	}

	public void SetBuySkinButtonVisibility(bool active)
	{
		buySkinButton.SetActive(active);
	}

	public void OnBuySkinButtonPressed()
	{
		AudioController.instance.Play("snd_button");

		// Takes the first element in LockedSelected state as the skin to buy.
		var newSkinGridElement = skinGridElements.Find(x => x.state == SkinGridElementState.LockedSelected);
		var buyedSkinData = newSkinGridElement.SkinData;

		// With enough money the skin is paid for, unlocked, chosen and saved before the grid and
		// counter refresh; otherwise the purchase panel opens and nothing is spent.
		if (PlayerCurrency.Money >= buyedSkinData.price)
		{
			PlayerCurrency.ConsumeMoney(buyedSkinData.price);
			UserPreferences.instance.playerData.skins.UnlockSkin(buyedSkinData.id);
			UserPreferences.instance.playerData.skins.SetSkin(buyedSkinData.id);
			UserPreferences.instance.Save();

			newSkinGridElement.SetAsInUseSkin();
			newSkinGridElement.OnButtonPressed();
			SetSkinsCounter();
		}
		else
		{
			UI_IAPPanel.CreateIAPPanel();
		}

		
	}

	public void SetSkinPreviewPanelWithData(SkinData skinData)
	{
		skinNameText.text = skinData.name;
		// Sprites load from the Resources root under skinId followed by the body or arm suffix.
		bodySkinImage.sprite = Resources.Load<Sprite>(skinData.skinId + bodyImageSuffix);
		armSkinImage.sprite = Resources.Load<Sprite>(skinData.skinId + armImageSuffix);
	}

	public void SetSkinsCounter()
	{
		int ownedSkinsCount = UserPreferences.instance.playerData.skins.OwnedSkinsCount;
		int allSkinsCount = skinGridElements.Count;
		skinsCounter.text = ownedSkinsCount + "/" + allSkinsCount;

		// Also refreshes the main menu's skins button, which FindObjectOfType must find in the
		// scene.
		FindObjectOfType<SkinsButtonMainMenu>().SetSkinsCounter();
	}


	private void AppearPanel()
	{
		iTween.ValueTo(gameObject, iTween.Hash(
		   "from", 0f,
		   "to", 1f,
		   "onupdate", "PanelTween",
		   "time", 1f,
		   "easetype", iTween.EaseType.easeOutQuint));
	}

	private void DisappearPanel()
	{
		iTween.ValueTo(gameObject, iTween.Hash(
		   "from", 1f,
		   "to", 0f,
		   "onupdate", "PanelTween",
		   "time", .4f,
		   "easetype", iTween.EaseType.easeInCubic,
		   "oncomplete", "OnDisappearAnimationEnd"));
	}

	/// <summary>
	/// Interpolates the mask top linearly from maskStartPosition at 0 to maskTargetPosition at 1,
	/// and keeps the header at its offset from the mask. With a target of 0 and a header offset of
	/// 50, value 0.5 gives a mask top of -1000 and a header y of -950.
	/// </summary>
	private void PanelTween(float value)
	{
		var maskOffsetMax = maskTransform.offsetMax;
		maskOffsetMax.y = maskStartPosition + (maskTargetPosition - maskStartPosition) * value;
		maskTransform.offsetMax = maskOffsetMax;

		var headerPosition = headerTransform.anchoredPosition;
		headerPosition.y = maskOffsetMax.y + headerTransformOffsetToMask;
		headerTransform.anchoredPosition = headerPosition;
	}

	private void OnDisappearAnimationEnd()
	{
		Destroy(gameObject);
	}

	public void OnBackAction()
	{
		OnCloseButtonPressed();
	}
}
