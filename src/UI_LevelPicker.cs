/*
 * Level selection screen for one game mode. InitializeLevelPicker adds a section per world and a
 * tile per level under the vertical line, filled from the mode's stored progress; it points at the
 * last unlocked level and shows earned against possible stars. Awake puts the top panel, shadow
 * and levels panel in their hidden state, and Start tweens them in with iTween, which calls
 * OnDarkenTween, OnSlideIn and OnPoppingTween by name each frame. Picking a tile prepares the game
 * data and loads the GameRoom scene, and exiting plays the reverse tweens before the object is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_LevelPicker : MonoBehaviour, IBackAction
{

    public GameObject SectionPrefab;
    public GameObject LvlTilePrefab;
    public GameObject MoreLvlsSoon;
    public UI_WorldBegin worldBeginPrefab;

    // Panel top
    public GameObject UI_TopPanel;
    /// <summary>
    /// These are working copies of the animated values: the tween callbacks change one field of the
    /// copy and assign the whole value back, because the struct read from a transform, color or
    /// RectTransform is itself a copy.
    /// </summary>
    private Vector3 topPanelScale;

    // Panel levels
    public GameObject UI_LevelsPanel;
    private Vector3 levelsPanelPos;

    public RectTransform UI_LevelsVerticalLine; // poionts under this for layout reload

    private Vector3 levelVerticalLinePos;

    // Panel shadow
    public Image UI_PanelShadow;
    private Color panelShadowColor;

    VerticalLayoutGroup vlg;
    List<int> distances = new List<int>();

    public Text starsProgress;
    /// <summary>
    /// Star totals are reset only in Awake, so they sum every InitializeLevelPicker call made since
    /// then.
    /// </summary>
    private int allStars = 0;
    private int myStars = 0;

    private GameModeData selectedModeData;

    private void Awake()
    {
        BackManager.instance.RegisterObject(this);

        vlg = transform.FindDeepChild("UI_LevelsVerticalLine").GetComponent<VerticalLayoutGroup>();

        initializeAnimationValues();
    }

    public void InitializeLevelPicker(GameModeData modeData)
    {
        selectedModeData = modeData;
        GameModeProgress progress = GameProgress.instance.GetProgress(modeData.GameMode);
        int lastUnlockedLvlId = progress.LastUnlockedLevel().absoluteLevelId; // last unlocked lvl id in this game variant

        foreach (WorldData world in modeData.GetWorlds())
        {
            // Tworzenie headera
            GameObject newSection = Instantiate(SectionPrefab, UI_LevelsVerticalLine);
            newSection.GetComponent<UI_LevelSection>().Initialize(world.worldId, world.worldName, world.worldColor);

            List<LevelData> worldLevels = modeData.GetWorldLevels(world.worldId);

            Transform allLevelsContainer = newSection.transform.FindDeepChild("Lvls");
            foreach (LevelData level in worldLevels)
            {
                // determine status
                LevelProgress lvlProgress = progress.GetLevelStatus(level.absoluteLevelId);

                // count stars
                allStars += 3;
                myStars += lvlProgress.levelScore;

                GameObject lvltile = Instantiate(LvlTilePrefab, allLevelsContainer);
                lvltile.GetComponent<UI_LevelTile>().Initialize(
                    level.levelId, 
                    world.worldColor, 
                    level.absoluteLevelId, 
                    lvlProgress.levelScore, 
                    lvlProgress.isLocked);

                if (level.absoluteLevelId == lastUnlockedLvlId)
                {
                    lvltile.GetComponent<UI_LevelTile>().setAsNext();
                }
            }
        }

        // It is added after all the world sections, so it stays at the bottom.
        Instantiate(MoreLvlsSoon, UI_LevelsVerticalLine);
        starsProgress.text = myStars + "/" + allStars;
        // The new children change the layout sizes, so the layout is rebuilt right away.
        Reload();
    }

    internal void OnLevelSelected(int levelId)
    {
        // The returned level data decides below whether the world intro paper is shown.
        LevelData levelData = GameplayeHelper.InitializeGameData(selectedModeData.GameMode, levelId);

        // NapisPrzedPoziomem stuff
        if (GameplayeHelper.NeedShowPapers(levelData))
        {
            UI_WorldBegin newpaper = Instantiate(worldBeginPrefab);
            newpaper.InitializePanel(levelData.worldId);
            // The scene loads after 3 seconds, so the intro paper stays on screen in the meantime.
            StartCoroutine(GoToGameRoomDelayed());
            return;
        }

        LoadingCanvasController.LoadScene("GameRoom");
    }

    private IEnumerator GoToGameRoomDelayed()
    {
        yield return new WaitForSeconds(3f);
        LoadingCanvasController.LoadScene("GameRoom");
    }

    private void Reload()
    {
        // order must be kept

        // Layout reload for scroll size, bottomes of lines and sections
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());

        // Reloading start podiums positions 
        LayoutRebuilder.ForceRebuildLayoutImmediate(vlg.GetComponent<RectTransform>());
    }

    void Start()
    {
        FadeIn();
        PopIn();
        BotSlideIn();
        Reload();
    }

    public void exitLvlPicker()
    {
        AudioController.instance.Play("snd_button");
        FadeOut();
        PopOut();
        BotSlideOut();
        // The 0.2 s delay equals PopOut's time; the 0.3 s fade and slide are cut short when the
        // object is destroyed.
        Destroy(gameObject, 0.2f);
    }

    private void initializeAnimationValues()
    {
        myStars = 0;
        allStars = 0;

        // Panel top
        topPanelScale = UI_TopPanel.transform.localScale;

        // Panel shadow
        panelShadowColor = UI_PanelShadow.color;

        // Panel levels
        levelsPanelPos = UI_LevelsPanel.GetComponent<RectTransform>().anchoredPosition;

        // Init positons or scalings
        topPanelScale = Vector3.zero;
        panelShadowColor.a = 0f;
        levelsPanelPos.y = -2500f;

        // Set positons or scalings
        UI_TopPanel.transform.localScale = topPanelScale;
        UI_PanelShadow.color = panelShadowColor;
        UI_LevelsPanel.GetComponent<RectTransform>().anchoredPosition = levelsPanelPos;
    }

    private void FadeIn()
    {
        // Shadow alpha goes from 0 to 0.8 over 0.3 s, and iTween sends each value to
        // OnDarkenTween.
        Hashtable ht = iTween.Hash("from", 0f, "to", 0.8f,
        "onupdate", "OnDarkenTween",
        "time", 0.3f);

        iTween.ValueTo(gameObject, ht);
    }

    private void FadeOut()
    {
        Hashtable ht = iTween.Hash("from", 0.8f, "to", 0f,
       "onupdate", "OnDarkenTween",
       "time", 0.3f);

        iTween.ValueTo(gameObject, ht);
    }

    private void BotSlideIn()
    {
        // The levels panel's y goes from -2500 to -50 over 0.5 s, slowing toward the end.
        Hashtable ht = iTween.Hash("from", -2500f, "to", -50f,
               "onupdate", "OnSlideIn",
                "time", 0.5f,
                "easetype", iTween.EaseType.easeOutQuint);

        iTween.ValueTo(gameObject, ht);
    }

    private void BotSlideOut()
    {
        Hashtable ht = iTween.Hash("from", -50f, "to", -2500f,
               "onupdate", "OnSlideIn",
                "time", 0.3f,
                "easetype", iTween.EaseType.easeInCubic);

        iTween.ValueTo(gameObject, ht);
    }

    private void PopIn()
    {
        // Top panel scale goes from 0 to 1 in 0.4 s; easeOutBack overshoots past 1 before
        // settling.
        Hashtable ht = iTween.Hash("from", 0f, "to", 1f,
               "onupdate", "OnPoppingTween",
                "time", 0.4f,
                "easetype", iTween.EaseType.easeOutBack);

        iTween.ValueTo(gameObject, ht);
    }

    private void PopOut()
    {
        Hashtable ht = iTween.Hash("from", 1f, "to", 0f,
               "onupdate", "OnPoppingTween",
                "time", 0.2f,
                "easetype", iTween.EaseType.easeInOutQuad,
                "oncomplete", "OnPanelPopOutCompleted");

        iTween.ValueTo(gameObject, ht);
    }

    private void OnDarkenTween(float value)
    {
        panelShadowColor.a = value;
        UI_PanelShadow.color = panelShadowColor;
    }

    public void OnSlideIn(float value)
    {
        levelsPanelPos.y = value;
        UI_LevelsPanel.GetComponent<RectTransform>().anchoredPosition = levelsPanelPos;
    }

    private void OnPoppingTween(float value)
    {
        // x and y follow the tween, while z keeps the 0 set in initializeAnimationValues.
        topPanelScale.x = value;
        topPanelScale.y = value;
        UI_TopPanel.transform.localScale = topPanelScale;
    }

	public void OnBackAction()
	{
        exitLvlPicker();
	}
}
