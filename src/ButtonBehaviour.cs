/*
 * Button that fires once. The first collider to enter its trigger invokes linkedAction, shows the
 * pressed sprite, plays a sound and disables the collider so the button cannot fire again. Awake
 * shows the standby sprite and forces the collider into trigger mode.
 */
using UnityEngine;
using UnityEngine.Events;

public class ButtonBehaviour : MonoBehaviour
{
    public UnityEvent linkedAction;

    public Sprite buttonStandby;
    public Sprite buttonPress;

    private SpriteRenderer sprRen;
    private Collider2D col;

    private void Awake()
    {
        sprRen = gameObject.GetComponentInParent<SpriteRenderer>();
        sprRen.sprite = buttonStandby;   
        col = gameObject.GetComponent<Collider2D>();
        col.isTrigger = true;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        linkedAction.Invoke();
        SpriteSwitch();
        AudioController.instance.Play("snd_activate_button");
        gameObject.GetComponent<Collider2D>().enabled = false;
    }

    void SpriteSwitch()
    {
        sprRen.sprite = buttonPress;
    }
}
