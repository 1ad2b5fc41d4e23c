/*
 * Sits beside a pooled AudioSource: unless the current sound is meant to play across several
 * scenes, a change of the active scene stops it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundController : MonoBehaviour
{
    private bool multipleScenes = false;

    private void Awake()
    {
        SceneManager.activeSceneChanged += OnActiveSceneChanged;
    }

    public void SetMultipleScenes(bool multipleScenes)
    {
        this.multipleScenes = multipleScenes;
    }

    private void OnActiveSceneChanged(Scene previousScene, Scene newScene)
    {
        if (multipleScenes)
        {
            return;
        }

        GetComponent<AudioSource>().Stop();
    }

    private void OnDestroy()
    {
        SceneManager.activeSceneChanged -= OnActiveSceneChanged;
    }
}
