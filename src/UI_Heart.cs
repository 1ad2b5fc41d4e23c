/*
 * One heart icon; the first UseHeart hides its image and marks it used, later calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Heart : MonoBehaviour {

    [SerializeField] private Image heartImage;

    private bool _isUsed;
    public bool IsUsed {
        get { return _isUsed; }
        set { _isUsed = value; }
    }

    public void UseHeart() {
        if (IsUsed) {
            return;
        }

        heartImage.enabled = false;
        IsUsed = true;
    }
}
