/*
 * Drives the main menu. Awake looks up child objects by name, picks the canvas scaler match mode,
 * spawns the artwork of the player's current world, shows the selected skin and Standard-mode star
 * progress, keeps the music going and offers the consent panel. The button handlers play a click
 * sound and then open panels or start the next Standard level, using the loading canvas for scene
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    const string worldArtworkPath = "Prefabs/MainMenuWorldsArtworks/Artwork_World_";

    Transform worldArtworkOrigin;
    Text progressText;
    MoneyPanelController moneyPanelController;

    [Header("Components")]
    public Image skinPreviewImage;

    [Header("Prefabs")]
    [SerializeField] UI_LevelPicker levelPickerPrefab;
    [SerializeField] UI_WorldBegin worldBeginPrefab;

    void Awake()
    {
        // Lookups must run first because later steps write to progressText and parent artwork
        // under worldArtworkOrigin.
        DefineConnections();
        SetScreenMatchMode();
        LoadWorldArtwork();
        SetSkinPreview();
        SetNormalModeLevelsProgress();
        PlayBackgroundMusic();
        RODO.TryOpenRODOPanel();
    }

    void DefineConnections()
    {
        worldArtworkOrigin = transform.FindDeepChild("MainPanelMask");
        progressText = transform.FindDeepChild("MainLevelProgress").GetComponent<Text>();
        moneyPanelController = FindObjectOfType<MoneyPanelController>();
    }

    public void SetNormalModeLevelsProgress()
    {
        // Three stars per level: with 50 levels the text reads, for example, "37/150".
        int maxStarsInMode = GameModeDataManager.instance.GetGameModeData(GameMode.Standard).OverallLevels * 3;
        int starsInMode = GameProgress.instance.GetProgress(GameMode.Standard).GetStarsInMode();

        progressText.text = starsInMode.ToString() + "/" + maxStarsInMode;
    }

    void SetScreenMatchMode()
    {
        // UI Canvas scaler setup
        float width = Screen.width;
        float height = Screen.height;

        float ratio = width / height;
        // 0.5625 is 9:16 portrait. At 1080x1920 the ratio is exactly 0.5625, so the scaler matches
        // height; a taller 1080x2340 screen gives about 0.46 and matches width instead.
        float maxWidthHeightRatio = 0.5625f;
        if (ratio >= maxWidthHeightRatio)
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 1f;
        }
        else
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 0f;
        }
    }

    public void OnOptionsButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        Instantiate(Resources.Load("Prefabs/UI/OptionsPanel"));
    }

    public void OnPlayButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        // The absolute id of the last unlocked level selects the level to play; a null level sends
        // the player to the level picker instead.
        var lastUnlocked = GameProgress.instance.GetProgress(GameMode.Standard).LastUnlockedLevel();
        var level = GameModeDataManager.instance.GetGameModeData(GameMode.Standard).GetLevel(lastUnlocked.absoluteLevelId);
        if (level != null)
        {
            GameplayeHelper.InitializeGameData(GameMode.Standard, level);
            // When NeedShowPapers is true the world intro panel is shown, and the scene load waits
            // three seconds with the panel on screen.
            if(GameplayeHelper.NeedShowPapers(level))
            {
                Instantiate(worldBeginPrefab).InitializePanel(level.worldId);
                StartCoroutine(GoToGameRoomDelayed());
            }
            else
            {
                LoadingCanvasController.LoadScene("GameRoom");
            }
        }
        else
        {
            OnLevelsButtonPressed();
        }
    }
    System.Collections.IEnumerator GoToGameRoomDelayed()
    {
        yield return new WaitForSeconds(3);
        LoadingCanvasController.LoadScene("GameRoom");
    }

    public void OnLevelsButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        Instantiate(levelPickerPrefab).InitializeLevelPicker(GameModeDataManager.instance.GetGameModeData(GameMode.Standard));
    }

    public void OnSkinsButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        Instantiate(Resources.Load("Prefabs/UI/SkinsPanel/SkinsPanel"));
    }

    public void OnHostageButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        Instantiate(levelPickerPrefab).InitializeLevelPicker(GameModeDataManager.instance.GetGameModeData(GameMode.Hostage));
    }

    void LoadWorldArtwork()
    {
        var worldId = GetLastUnlockedWorld();

        // Loads, for example, "Prefabs/MainMenuWorldsArtworks/Artwork_World_2" as a child of the
        // mask object.
        Instantiate(Resources.Load(worldArtworkPath + worldId.ToString()), worldArtworkOrigin);
    }

    public void SetSkinPreview()
    {
        // The preview sprite is a Resources entry named after the skin id plus "_skin_main_panel".
        string previewSkinId = SkinsManager.instance.GetCurrentSkinData().skinId + "_skin_main_panel";

        skinPreviewImage.sprite = Resources.Load<Sprite>(previewSkinId);
    }

    int GetLastUnlockedWorld()
    {
        // Locked Level can only start at first level of world, so gettting first locked level is enough to know for which world to return :)
        var currentProgress = GameProgress.instance.GetProgress(GameMode.Standard);
        var lastUnlocked = currentProgress.LastUnlockedLevel();
        var mode = GameModeDataManager.instance.GetGameModeData(GameMode.Standard);
        var level = mode.GetLevel(lastUnlocked.absoluteLevelId);

        // A null level means the last unlocked id has no level in the mode, so the last world's
        // artwork is used.
        if (level == null)
            return mode.GetLastWorld().worldId;
        else
            return level.worldId;
    }

    void PlayBackgroundMusic()
    {
        // Music already playing from an earlier scene is not restarted; instead its low-pass
        // filter is reset and, when music is enabled, volume returns to full.
        if (!AudioController.instance.IsBackgroundPlaying())
        {
            AudioController.instance.PlayBackgroundMusicInLoop();
        }
        else
        {
            AudioController.instance.ResetBackgroundLowPassFilter();
            if (UserPreferences.instance.playerData.music)
                AudioController.instance.SetBackgroundVolume(1f, 0);
        }
    }
}
