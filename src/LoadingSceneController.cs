/*
 * Boot scene: reading each singleton's instance creates them in a fixed order, the run counter is
 * incremented and saved, and after one second the main menu loads through the transition canvas.
 */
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
        _ = UserPreferences.instance;
        _ = Globals.instance;
        _ = LanguageController.instance;
        _ = SkinsManager.instance;
        _ = AudioController.instance;
        _ = GameModeDataManager.instance;
        _ = GameProgress.instance;
    }

    protected void IncrementGamesRuns()
    {
        // Saved immediately, counting each launch.
        UserPreferences.instance.playerData.gameRuns++;
        UserPreferences.instance.Save();
    }
}
