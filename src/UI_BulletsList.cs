/*
 * Builds the HUD row of bullet icons and derives every count from the icons' used and gold flags;
 * no separate counter is kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_BulletsList : MonoBehaviour {

    [SerializeField] private UI_Bullet goldBulletPrefab;
    [SerializeField] private UI_Bullet bulletPrefab;
    private List<UI_Bullet> bulletsList = new List<UI_Bullet>();

    [Header("Bullets Content")]
    [SerializeField] private Transform bulletsListTransform;

    public int BulletsLeft {
        get { return bulletsList.FindAll(x => !x.IsUsed).Count; }
    }

    public int GoldBulletsLeft {
        get { return bulletsList.FindAll(x => !x.IsUsed && x.IsGold).Count; }
    }

    public int NormalBulletsUsed {
        get { return bulletsList.FindAll(x => x.IsUsed && !x.IsGold).Count; }
    }

    public void SetBulletsCount(int allBullets, int goldBullets) {
        if (bulletsList.Count > 0) {
            ClearBullets();
        }

        for (int i = 0; i < allBullets; i++) {
            // Gold icons fill the last goldBullets slots: with allBullets 5 and goldBullets 2, i =
            // 3 and 4 give 5 - i = 2 and 1, both <= 2, so those two are gold.
            UI_Bullet bullet = Instantiate(allBullets - i <= goldBullets ? goldBulletPrefab : bulletPrefab, bulletsListTransform);
            bulletsList.Add(bullet);
        }
    }

    public void UseBullet() {
        // Takes the last unused icon, so bullets are spent from the end of the row and gold ones
        // go first; with none left nothing changes.
        UI_Bullet bullet = bulletsList.FindLast(x => !x.IsUsed);
        if (bullet == null) {
            return;
        }
        bullet.UseBullet();
    }

    private void ClearBullets() {
        foreach (UI_Bullet b in bulletsList) {
            Destroy(b.gameObject);
        }

        bulletsList.Clear();
    }

}
