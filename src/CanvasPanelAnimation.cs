/*
 * Animates a UI panel between hidden and shown by moving one progress value from 0 to 1 with
 * iTween, and SetAnimationProgress derives every visual from that value. Each fade stops any
 * running tween and starts from the current progress, so reversing mid-animation carries on
 * smoothly. Progress sets the alpha, which is copied to child groups, slides the content between
 * the two anchored positions and scales it between the minimum and maximum. The panel is
 * interactable only at exactly 1. Reaching 1 raises OnPanelShow, and a finished fade-out raises
 * OnPanelHide and may destroy the object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas), typeof(CanvasGroup))]
public class CanvasPanelAnimation : MonoBehaviour {
    public Observable.Subject OnPanelHide = new Observable.Subject();
    public Observable.Subject OnPanelShow = new Observable.Subject();

    public Vector2 visibleAnchoredPosition = Vector2.zero;
    public Vector2 hidedAnchoredPosition = Vector2.zero;

    public iTween.EaseType fadeInEaseType = iTween.EaseType.linear;
    public iTween.EaseType fadeOutEaseType = iTween.EaseType.linear;

    public float animationTime = 0.35f;
    public float delay = 0.1f;

    public float alphaAnimationScale = 1f;
    
    public float minimalAnimationScale = 0.7f;
    public float maximalAnimationScale = 1f;
    
    private float animationProgress = 0f;

    public RectTransform content;

    private CanvasGroup canvasGroup;
    private CanvasGroup[] childsGroups;
    private Canvas canvas;

    public bool visibleOnStart = false;
    public bool destroyOnHide = false;
    public bool ignoreTimeScale = false;

    public bool Interactable => canvasGroup.interactable;
    
    public bool Visible => animationProgress > 0;

    private void Awake() {
        canvasGroup = GetComponent<CanvasGroup>();
        // GetComponentsInChildren includes this object's own CanvasGroup, so that group is also
        // assigned its own alpha in the loop.
        childsGroups = GetComponentsInChildren<CanvasGroup>();
        canvas = GetComponent<Canvas>();
        
        SetAnimationProgress(visibleOnStart ? 1 : 0);
    }
    
    [ContextMenu("Fade In")]
    public void FadeIn() {
        iTween.Stop(gameObject);
        // iTween calls the "onupdate" method by name with each value, so SetAnimationProgress must
        // keep its name and float parameter.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", animationProgress,
            "to", 1, 
            "time", animationTime, 
            "delay", delay, 
            "easetype", fadeInEaseType, 
            "onupdate", "SetAnimationProgress",
            "ignoretimescale", ignoreTimeScale
        ));
    }
    
    [ContextMenu("Fade Out")]
    public void FadeOut() {
        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", animationProgress,
            "to", 0, 
            "time", animationTime, 
            "delay", delay ,
            "easetype", fadeOutEaseType, 
            "onupdate", "SetAnimationProgress",
            "oncomplete", "OnPanelHided",
            "ignoretimescale", ignoreTimeScale
        ));
    }

    public void SetAnimationProgress(float progress) {
        animationProgress = progress;
        
        canvasGroup.alpha = Mathf.Clamp(animationProgress * alphaAnimationScale, 0, 1);
        canvasGroup.interactable = animationProgress == 1;

        content.anchoredPosition = Vector3.Lerp(hidedAnchoredPosition, visibleAnchoredPosition, animationProgress);
        content.localScale = Vector3.one * animationProgress.NormalizeFrom01(minimalAnimationScale, maximalAnimationScale);
        // With destroyOnHide the canvas stays enabled at progress 0 until OnPanelHided destroys
        // the object.
        canvas.enabled = destroyOnHide || animationProgress > 0;

        foreach (CanvasGroup group in childsGroups)
        {
            group.alpha = canvasGroup.alpha;
        }

        // Also fires from Awake when visibleOnStart is set.
        if (progress == 1f)
        {
            OnPanelShow.Rise();
        }
    }

    void OnPanelHided() {
        OnPanelHide.Rise();

        if (destroyOnHide) {
            Destroy(gameObject);
        }
    }
}
