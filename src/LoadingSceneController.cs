using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingSceneController : MonoBehaviour
{
    IEnumerator Start()
    {
        // Warming up UserData and other Singletons
        InitSingletons();

        IncrementGamesRuns();

        yield return new WaitForSeconds(1);

        LoadingCanvasController.LoadScene("MainMenu");
    }

    void InitSingletons()
    {
        _ = Singleton<UserPreferences>.instance;
        _ = Singleton<Globals>.instance;
        _ = Singleton<LanguageController>.instance;
        _ = Singleton<SkinsManager>.instance;
        _ = Singleton<AudioController>.instance;
        _ = Singleton<GameModeDataManager>.instance;
        _ = Singleton<GameProgress>.instance;
    }

    protected void IncrementGamesRuns()
    {
        Singleton<UserPreferences>.instance.playerData.gameRuns++;
        Singleton<UserPreferences>.instance.Save();
    }
}
