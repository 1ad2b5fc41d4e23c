/*
 * Forwards an explosion notification to whatever handlers are wired to OnExplosionEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class Explodable : MonoBehaviour
{
    public UnityEvent OnExplosionEvent;

    public void OnExplosion()
    {
        if (OnExplosionEvent != null)
        {
            OnExplosionEvent.Invoke();
        }
    }
}
