/*
 * Collects the active EnemyWound components on this object and its children once in Awake, then
 * enables all of them on request.
 */
using System.Collections.Generic;
using UnityEngine;

public class WoundsManager : MonoBehaviour {

    private List<EnemyWound> wounds = new List<EnemyWound>();

    private void Awake() {
        GetComponentsInChildren<EnemyWound>(wounds);
    }

    public void EnableWounds() {
        foreach (EnemyWound wound in wounds) {
            wound.EnableWound();
        }
    }

}
