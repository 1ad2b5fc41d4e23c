/*
 * Builds a row of heart icons and derives LifesLeft by counting hearts not yet used; calling
 * SetHeartsCount again destroys the old hearts first, which is how a revive refills them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_CharacterLifes : MonoBehaviour {

    [SerializeField] private UI_Heart lifePrefab;
    private List<UI_Heart> lifes = new List<UI_Heart>();

    [Header("Bullets Content")]
    [SerializeField] private Transform lifesListTransform;

    public int LifesLeft {
        get { return lifes.FindAll(x => !x.IsUsed).Count; }
    }

    public void SetHeartsCount(int count) {
        if (lifes.Count > 0) {
            ClearHearts();
        }

        for (int i = 0; i < count; i++) {
            UI_Heart heart = Instantiate(lifePrefab, lifesListTransform);
            lifes.Add(heart);
        }
    }

    public void UseHeart() {
        // Spends hearts from the end of the row; when all are used it returns without change.
        UI_Heart heart = lifes.FindLast(x => !x.IsUsed);
        if (heart == null) {
            return;
        }
        heart.UseHeart();
    }

    private void ClearHearts() {
        foreach (UI_Heart h in lifes) {
            Destroy(h.gameObject);
        }
        lifes.Clear();
    }
}
