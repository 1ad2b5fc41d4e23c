/*
 * Trigger zone that invokes OnTriggerActive with the entering object when a collider on the bullet
 * layer enters it. With oneTimeUse set, it removes this component after the first such hit, so
 * later bullets are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class BulletTrigger : MonoBehaviour
{
    [SerializeField]
    bool oneTimeUse;

    public BulletTriggetAction OnTriggerActive
    {
        get
        {
            return onTriggerActive;
        }

        set
        {
            onTriggerActive = value;
        }
    }

    public bool OneTimeUse
    {
        get
        {
            return oneTimeUse;
        }

        set
        {
            oneTimeUse = value;
        }
    }

    [SerializeField]
    BulletTriggetAction onTriggerActive = new BulletTriggetAction();

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer != GameData.BULLET_LAYER)
            return;

        if (OnTriggerActive != null)
            OnTriggerActive.Invoke(other.gameObject);
        
        if (oneTimeUse)
            Destroy(this);
    }
}

/// <summary>
/// Concrete subclass of the generic UnityEvent, so the event with a GameObject argument can be
/// serialized and wired in the Inspector.
/// </summary>
public class BulletTriggetAction : UnityEvent<GameObject> { }
