/*
 * Runs one level of the game room: Awake builds session data, spawns the level, fills the HUD with
 * lives and bullets and registers on GameActions, then Start keeps input off briefly and while the
 * first-level tutorial exists. Gameplay events arrive through the handlers, which compare the HUD
 * counters with EnemyController.ENEMIES_ALIVE and BulletBehaviour.BULLETS_EXISTS to choose a win,
 * a loss or waiting. specialPanelVisible is set once a result is chosen and isGameExiting when
 * leaving, and while either is set the guarded handlers do nothing.
 */
using System.Collections;
using UnityEngine;

public class GameController : MonoBehaviour {

    [SerializeField] private GameRoomUIController _gameRoomUI;
    public GameRoomUIController GameRoomUI {
        get { return _gameRoomUI; }
        private set { _gameRoomUI = value; }
    }

    [SerializeField] private EndPanelsFactory endPanelsFactory;
    [SerializeField] private EnemiesSkinsSetter skinsSetter;
    [SerializeField] private TutorialController tutorialPanel;

    [Header("Prefabs")]
    [SerializeField] private UI_WorldBegin worldBeginPrefab;

    private int initialBullets;
    private int initialGoldBullets;

    private SinglePlayerGameData gameData;

    private bool isGameExiting;
    private bool specialPanelVisible;
    /// <summary>
    /// Guards the loss, hostage and finish handlers so only the first result shows a panel;
    /// OnEnemyDie and OnBulletDestroyed are unguarded and rely on the guarded FinishGame and
    /// OnLoseNoBullets.
    /// </summary>
    private bool ActionsAllowed {
        get { return !isGameExiting && !specialPanelVisible; }
    }

    /// <summary>
    /// InitializeGameData must come first because the later steps read gameData, and the bullet
    /// counts must be read before InitializeGameRoom puts them in the HUD.
    /// </summary>
    public void Awake() {
        RegisterActions();
        InitializeGameData();
        InitializeBulletsCount();
        InitializeGameRoom();
        SpawnLevel();
        ControlBackgroundMusic();

        // This static flag outlives the scene, so it is reset here or a restarted level would keep
        // the true value set when the previous level's enemies died.
        BulletBehaviour.DESTROY_BULLETS = false;
    }

    private void SpawnLevel() {
        LevelsFactory.LevelsBuilder.SpawnLevel(gameData.Mode, gameData.LevelData.absoluteLevelId);
        skinsSetter.SetEnemiesSkins(gameData.LevelData.worldId);
    }

    private void InitializeGameData() {
        // Falls back to Standard mode level 1 when Globals holds GameMode.Non, so the steps below
        // have a level to read.
        if (Globals.instance.gameData.Mode.Equals(GameMode.Non)) {
            GameplayeHelper.InitializeGameData(GameMode.Standard, absoluteLevelID: 1);
        }
        gameData = Globals.instance.gameData;
    }

    private void InitializeBulletsCount() {
        initialBullets = gameData.LevelData.AllBullets;
        initialGoldBullets = gameData.LevelData.goldBulletCount;
    }

    /// <summary>
    /// Unity runs this as a coroutine after Awake; input stays off for 0.5 s, and on Standard world
    /// 1 level 1 also until no TutorialController remains, polled every 0.1 s.
    /// </summary>
    public IEnumerator Start() {
        GameActions.OnInputEnableChanged.Rise(false);
        yield return new WaitForSeconds(0.5f);
        if (gameData.Mode == GameMode.Standard && gameData.LevelData.worldId == 1 && gameData.LevelData.levelId == 1) {
            Instantiate(tutorialPanel);
            WaitForSeconds tutorialWait = new WaitForSeconds(0.10f);
            while (FindObjectOfType<TutorialController>() != null) {
                yield return tutorialWait;
            }
        }
        GameActions.OnInputEnableChanged.Rise(true);
    }

    private void RegisterActions() {
        GameActions.OnPlayerLostLife.Register(OnPlayerLostLife);
        GameActions.OnPlayerShoot.Register(OnPlayerShoot);
        GameActions.OnEnemyDie.Register(OnEnemyDie);
        GameActions.OnHostageDie.Register(OnHostageDie);
        GameActions.OnBulletDestroyed.Register(OnBulletDestroyed);

        GameActions.OnReviveUsed.Register(OnReviveUsed);
        GameActions.OnRestartLevel.Register(OnRestartLevel);
        GameActions.OnBackToMenu.Register(OnBackToMenu);
        GameActions.OnPlayNext.Register(OnNextLevel);
    }

    private void UnregisterActions() {
        GameActions.OnPlayerLostLife.Unregister(OnPlayerLostLife);
        GameActions.OnPlayerShoot.Unregister(OnPlayerShoot);
        GameActions.OnEnemyDie.Unregister(OnEnemyDie);
        GameActions.OnHostageDie.Unregister(OnHostageDie);
        GameActions.OnBulletDestroyed.Unregister(OnBulletDestroyed);

        GameActions.OnReviveUsed.Unregister(OnReviveUsed);
        GameActions.OnRestartLevel.Unregister(OnRestartLevel);
        GameActions.OnBackToMenu.Unregister(OnBackToMenu);
        GameActions.OnPlayNext.Unregister(OnNextLevel);
    }

    #region respond on game actions

    private void InitializeGameRoom() {
        GameRoomUI.Lifes.SetHeartsCount(GameData.PLAYER_LIFES);
        GameRoomUI.Bullets.SetBulletsCount(initialBullets, initialGoldBullets);
    }

    [ContextMenu("On Lost Life")]
    private void OnPlayerLostLife() {
        if (!ActionsAllowed) {
            return;
        }

        GameRoomUI.Lifes.UseHeart();
        // LifesLeft is read after UseHeart: from 3, the first loss leaves 2 and plays the first
        // sound, the second leaves 1, the third reaches 0 and ends the game.
        if (GameRoomUI.Lifes.LifesLeft == 2) {
            AudioController.instance.Play("snd_lose_heart_1");
        }
        if (GameRoomUI.Lifes.LifesLeft == 1) {
            AudioController.instance.Play("snd_lose_heart_2");
        }

        if (GameRoomUI.Lifes.LifesLeft <= 0) {
            OnLoseNoLifes();
        }
    }

    private void OnLoseNoLifes() {
        if (!ActionsAllowed) {
            return;
        }

        DestroyAllBullets();
        specialPanelVisible = true;
        endPanelsFactory.CreateLosePanel(EndPanelsFactory.LoseType.NoLifes);

        // The integer Random.Range excludes its maximum, so adding 1 picks a suffix from 1 to the
        // count; with 3 sounds that is 1, 2 or 3.
        int deathAudio = Random.Range(1, AudioController.instance.CalculateSoundCount("snd_death_good_guy_") + 1);
        AudioController.instance.Play("snd_death_good_guy_" + deathAudio);
        AudioController.instance.Play("snd_lose");

        GameActions.OnInputEnableChanged.Rise(false);
    }

    [ContextMenu("On Shoot")]
    private void OnPlayerShoot() {
        GameRoomUI.Bullets.UseBullet();
        AudioController.instance.Play("snd_shot");
        // An empty magazine only blocks input here; the loss waits for OnBulletDestroyed, because
        // a bullet still in flight may kill the last enemy.
        if (GameRoomUI.Bullets.BulletsLeft <= 0) {
            GameActions.OnInputEnableChanged.Rise(false);
        }
    }

    /// <summary>
    /// Acts only once no enemy is alive: it sets the static DESTROY_BULLETS flag and wins at once
    /// only if no bullet exists, otherwise OnBulletDestroyed finishes when the last one goes.
    /// </summary>
    private void OnEnemyDie() {
        if (EnemyController.ENEMIES_ALIVE > 0) {
            return;
        }

        BulletBehaviour.DESTROY_BULLETS = true;
        if (BulletBehaviour.BULLETS_EXISTS == 0) {
            FinishGame();
        }
    }

    private void OnBulletDestroyed() {
        // if bullets still exists wait for them to be destroyed
        if (BulletBehaviour.BULLETS_EXISTS > 0) {
            return;
        }

        // Killing every enemy wins even with no bullets left; FinishGame sets specialPanelVisible,
        // so the OnLoseNoBullets call below is then ignored.
        if (EnemyController.ENEMIES_ALIVE == 0) {
            FinishGame();
        }

        // game is not over
        if (GameRoomUI.Bullets.BulletsLeft > 0) {
            return;
        }

        OnLoseNoBullets();
    }

    private void OnLoseNoBullets() {
        if (!ActionsAllowed) {
            return;
        }

        DestroyAllBullets();
        GameActions.OnInputEnableChanged.Rise(false);
        specialPanelVisible = true;
        endPanelsFactory.CreateLosePanel(EndPanelsFactory.LoseType.NoAmmo);
        AudioController.instance.Play("snd_lose");
    }

    private void OnHostageDie() {
        if (!ActionsAllowed) {
            return;
        }

        // The flag and input block take effect at once so no other result can take over, while the
        // lose panel follows after the 1.5 s coroutine delay.
        specialPanelVisible = true;
        GameActions.OnInputEnableChanged.Rise(false);
        AudioController.instance.Play("snd_death_hostage");
        StartCoroutine(WaitForActionOnHostageDie());
    }

    private IEnumerator WaitForActionOnHostageDie() {
        yield return new WaitForSeconds(1.5f);
        DestroyAllBullets();
        endPanelsFactory.CreateLosePanel(EndPanelsFactory.LoseType.HostageDead);
        AudioController.instance.Play("snd_lose");
    }

    private void FinishGame() {
        if (!ActionsAllowed) {
            return;
        }

        DestroyAllBullets();
        specialPanelVisible = true;
        GameActions.OnInputEnableChanged.Rise(false);
        StartCoroutine(ShowWinPanel());
    }

    /// <summary>
    /// Stars and money are computed and saved before the 2 s wait, from the bullets and lives left
    /// in the HUD; money is only the gain over the stored levelScore, so 1 previous star and 3 new
    /// stars adds 300 - 100 = 200.
    /// </summary>
    private IEnumerator ShowWinPanel() {
        LevelProgress levelStatus = GameProgress.instance.GetProgress(gameData.Mode).GetLevelStatus(gameData.LevelData.absoluteLevelId);
        int starsGain = StarsCalculator.CalculateStars(gameData.LevelData, GameRoomUI.Bullets.BulletsLeft, GameRoomUI.Lifes.LifesLeft);

        int moneyGain = GameplayeHelper.GetWonMoney(levelStatus.levelScore, starsGain);
        PlayerCurrency.AddMoney(moneyGain);

        GameProgress.instance.SetProgress(gameData.Mode, gameData.LevelData.absoluteLevelId, starsGain);

        yield return new WaitForSeconds(2f);

        UI_WinPanel winPanel = endPanelsFactory.CreateWinPanel();
        AudioController.instance.Play("snd_win");
        winPanel.Initialize(starsGain, moneyGain);
    }

    /// <summary>
    /// Clears the panel flag so handlers run again; with no enemy left it wins, otherwise
    /// InitializeGameRoom refills lives and bullets to the level's starting counts and input
    /// returns.
    /// </summary>
    public void OnReviveUsed() {
        specialPanelVisible = false;
        if (EnemyController.ENEMIES_ALIVE <= 0) {
            FinishGame();
        } else {
            BulletBehaviour.DESTROY_BULLETS = false;
            InitializeGameRoom();
            GameActions.OnInputEnableChanged.Rise(true);
        }
    }

    public void OnRestartLevel() {
        // isGameExiting stops any result handler from showing a panel during the scene change.
        isGameExiting = true;
        TimeManager.SetTimeScale(0f);
        GameActions.OnInputEnableChanged.Rise(false);
        LoadingCanvasController.LoadScene("GameRoom");
    }

    public void OnBackToMenu() {
        isGameExiting = true;
        TimeManager.SetTimeScale(0f);
        GameActions.OnInputEnableChanged.Rise(false);
        AudioController.instance.Play("snd_button");
        LoadingCanvasController.LoadScene("MainMenu");
    }

    /// <summary>
    /// The next level is stored in Globals before the reload so the new controller's Awake reads
    /// it; with no next level it goes to the menu. On a world's first level entered for the first
    /// time, the world intro shows for 3 s of real time, which ignores time scale, before loading.
    /// </summary>
    public void OnNextLevel() {
        isGameExiting = true;
        LevelData nextLevel = GameplayeHelper.GetNextLevel(gameData);
        if (nextLevel == null) {
            OnBackToMenu();
        } else {
            GameplayeHelper.InitializeGameData(gameData.Mode, nextLevel);

            if (GameplayeHelper.NeedShowPapers(nextLevel)) {
                Instantiate(worldBeginPrefab).InitializePanel(nextLevel.worldId);
                StartCoroutine(GoToGameRoomDelayed());
            } else {
                LoadingCanvasController.LoadScene("GameRoom");
            }
        }
    }

    private IEnumerator GoToGameRoomDelayed() {
        yield return new WaitForSecondsRealtime(3f);
        LoadingCanvasController.LoadScene("GameRoom");
    }

    public void OnBackAction() {
        OnBackToMenu();
    }

    #endregion

    /// <summary>
    /// The GameActions subjects are static and outlive the scene, so each load's registrations must
    /// be matched by this unregistering.
    /// </summary>
    private void OnDestroy() {
        UnregisterActions();
    }

    /// <summary>
    /// Each end path calls this so bullets still in the scene are removed once a result is chosen.
    /// </summary>
    private void DestroyAllBullets() {
        BulletBehaviour[] bullets = FindObjectsOfType<BulletBehaviour>();
        foreach (BulletBehaviour bullet in bullets) {
            Destroy(bullet.gameObject);
        }
    }

    private void ControlBackgroundMusic() {
        if (AudioController.instance.IsBackgroundPlaying()) {
            AudioController.instance.SetBackgroundVolume(0.8f, 0f);
            AudioController.instance.SetBackgroundLowPassFilter(1610f);
        }
    }

}
