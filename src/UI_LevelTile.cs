/*
 * One level button in the picker. Awake collects the three star images and the Button, so
 * Initialize must run only after Awake has run. Locked tiles show the plank, disable the button
 * and show locked stars; unlocked tiles show empty stars, with the first score of them marked as
 * earned. A press plays a sound and reports the absolute level id to the UI_LevelPicker above the
 * tile.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelTile : MonoBehaviour
{
    public Image star_1;
    public Image star_2;
    public Image star_3;

    public Sprite starLocked;
    public Sprite starEmpty;
    public Sprite starEarned;

    public Text lvlNumber;
    public Image lvlColor;

    public GameObject Pointer;

    private Image MainButtonTile;
    private Color32 color;
    public GameObject LockedPlank;
    List<Image> starsUI = new List<Image>();


    private int absoluteLevelId;
    private int levelId;
    private int worldId;
    private int score;
    private bool isLocked;
    private bool isNext;
    Button btn;


    public void Awake()
    {
        MainButtonTile = this.gameObject.GetComponent<Image>();
        starsUI.Add(star_1);
        starsUI.Add(star_2);
        starsUI.Add(star_3);

        btn = GetComponent<Button>();
    }

    public void Initialize(int levelId, Color32 color, int absoluteLevelId, int score, bool isLocked)
    {
        this.color = color;
        this.absoluteLevelId = absoluteLevelId;
        this.levelId = levelId;
        this.score = score;
        this.isLocked = isLocked;

        InitializePanel();
    }

    private void InitializePanel()
    {
        // Set color
        lvlColor.color = color;
        lvlNumber.text = levelId.ToString();

        // The first absolute level always shows as unlocked, whatever its stored flag says.
        if (absoluteLevelId == 1) isLocked = false;

        // Apply stars
        if(isLocked)
		{
			LockedPlank.SetActive(true);
			btn.enabled = false;

            foreach (var star in starsUI)
            {
                star.sprite = starLocked;
            }
        }
		else
		{
            LockedPlank.SetActive(false);
            btn.enabled = true;

            foreach (var star in starsUI)
            {
               star.sprite = starEmpty;
            }

            // A score of 2 marks star_1 and star_2; 0 or less marks none, and a score above 3
            // would index past the list and throw.
            for (int i=0; i <= score - 1; i++)
			{
                starsUI[i].sprite = starEarned;
            }
		}
    }

    public void OnLevelPressed()
    {
        AudioController.instance.Play("snd_button");

        // The tile must sit under a UI_LevelPicker in the hierarchy.
        GetComponentInParent<UI_LevelPicker>().OnLevelSelected(absoluteLevelId);
    }

    internal void setAsNext()
    {
        Pointer.SetActive(true);
    }
}
