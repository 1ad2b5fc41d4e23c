/*
 * Covers scene changes with a dissolve transition on a persistent canvas. LoadScene reuses the
 * canvas or creates it from a Resources prefab, plays the dissolve in over 0.6 seconds, and loads
 * the scene when that tween completes; the activeSceneChanged event then plays it out and hides
 * the canvas. Without the prefab, the scene loads directly with no transition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Coffee.UIExtensions;

public class LoadingCanvasController : MonoBehaviour
{
    public UIDissolve dissolveEffect;
    private string sceneName;
    private Canvas canvas;
    public bool isAnimating = true;

    void Awake()
    {
        canvas = GetComponent<Canvas>();
        SceneManager.activeSceneChanged += OnActiveSceneChanged;
        // Surviving scene loads lets this object play the out-transition in the new scene, which
        // the handler subscribed above triggers.
        DontDestroyOnLoad(this.gameObject);
    }

    public static void LoadScene(string sceneName)
    {
        var loadingCanvasInstance = FindObjectOfType<LoadingCanvasController>();
        if (loadingCanvasInstance == null)
        {
            var loadingCanvasResource = Resources.Load<LoadingCanvasController>("Prefabs/UI/LoadingCanvas");
            if (loadingCanvasResource != null)
            {
                loadingCanvasInstance = Instantiate(loadingCanvasResource);
            }
        }

        if (loadingCanvasInstance != null)
        {
            loadingCanvasInstance.StartLoadingCanvasAnimation(sceneName);
        }
        else
        {
            SceneManager.LoadScene(sceneName);
        }
    }

    void StartLoadingCanvasAnimation(string scene)
    {
        canvas.enabled = true;
        isAnimating = true;
        sceneName = scene;
        AppearLoadingScreen();
    }

    void OnActiveSceneChanged(Scene fromScene, Scene toScene)
    {
        DisappearLoadingScreen();
    }

    void StartLoadingAsyncScene()
    {
        SceneManager.LoadScene(sceneName);
        System.Console.Write(sceneName);
    }

    void AppearLoadingScreen()
    {
        DissolveEffectTween(1);
        // iTween calls DissolveEffectTween and StartLoadingAsyncScene by name, so renaming them
        // breaks the transition; ignoretimescale keeps it running when timeScale is zero.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "onupdate", "DissolveEffectTween", "time", 0.6f, "oncomplete", "StartLoadingAsyncScene", "ignoretimescale", true));
    }

    void DisappearLoadingScreen()
    {
        DissolveEffectTween(0);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "DissolveEffectTween", "time", 0.6f, "oncomplete", "OnDisappearAnimationEnd", "ignoretimescale", true));
    }

    void OnDisappearAnimationEnd()
    {
        canvas.enabled = false;
    }

    void DissolveEffectTween(float value)
    {
        dissolveEffect.location = value;
    }
}
