/*
 * Sets the game's time scale; every newly loaded scene starts again at normal speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class TimeManager
{
    public static void SetTimeScale(float timeScale)
    {
        Time.timeScale = timeScale;
        // Subscribing after unsubscribing keeps a single subscription however often this runs.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public static void ResetTimeScale()
    {
        Time.timeScale = 1f;
    }

    private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        ResetTimeScale();
    }
}
