/*
 * Spawns the assigned prefab at the given position and rotation, or does nothing when none is
 * assigned.
 */
using UnityEngine;

public class HitEmmiter : MonoBehaviour
{
    [SerializeField] GameObject emmitPrefab;

    public void Emmit(Vector3 position, Quaternion rotation)
    {
        if (emmitPrefab == null) return;

        Instantiate(emmitPrefab, position, rotation);
    }
}
