/*
 * One star of the win panel. Start puts it at its hidden position and scale. ShowStar marks it
 * visible and uses iTween to run a value from 0 to 1, calling UpdateAnimation on each update.
 * UpdateAnimation moves x linearly and eases y and scale in, then raises the shared OnStarVisible
 * subject at value 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Observable;

public class UI_WinStar : MonoBehaviour
{
    [Header("Animation")]
    [SerializeField]
    private Vector2 hidePosition = Vector2.zero;
    [SerializeField]
    private Vector2 visiblePosition = Vector2.zero;
    [SerializeField]
    private float hideScale = 2;
    [SerializeField]
    private float visibleScale = 1;
    [SerializeField]
    private iTween.EaseType easeType = iTween.EaseType.linear;
    [SerializeField]
    private float animationTime = 0.2f;

    [Header("Content")]
    [SerializeField]
    private RectTransform starTransform;
    [SerializeField]
    private Image shadowImage;

    private bool visible;

    public static Subject OnStarVisible = new Subject();

    public bool Visible
    {
        get
        {
            return visible;
        }

        set
        {
            visible = value;
        }
    }

    private void Start()
    {
        UpdateAnimation(0);
    }

    [ContextMenu("Show Star")]
    public void ShowStar()
    {
        visible = true;
        // Stops any running tween on this object, so calling ShowStar again restarts the animation
        // from 0.
        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", animationTime, "onupdate","UpdateAnimation", "easetype", easeType));
    }

    public void SetShadowColor(Color color)
    {
        shadowImage.color = color;
    }

    void UpdateAnimation(float value)
    {
        starTransform.anchoredPosition = new Vector2(Mathf.Lerp(hidePosition.x, visiblePosition.x, value), EaseFunction(hidePosition.y, visiblePosition.y, value));
        starTransform.localScale = Vector2.one *  EaseFunction(hideScale, visibleScale, value) ;

        // Raised only when the value passed is exactly 1; ResetPosition passes 0, so it never
        // raises.
        if(value == 1)
        {
            OnStarVisible.Rise();
        }
    }

    float EaseFunction(float start, float end, float value)
    {
        end -= start;
        // Quartic ease-in: start + (end - start) * value^4. For example, scale from 2 to 1 at
        // value 0.5 gives 2 - 0.0625 = 1.9375.
        return end * value * value * value * value + start;
    }

    [ContextMenu("Reset Position")]
    void ResetPosition()
    {
        UpdateAnimation(0);
    }
}
