using UnityEngine;

public class StarsCalculator
{
    public static int CalculateStars(LevelData levelData, int bulletsLeft, int lifes)
    {
        int lifesStars = GetLifeStars(lifes);
        int bulletStars = GetBulletStars(levelData, bulletsLeft);

        // Górne ograniczenie
        return Mathf.Min(lifesStars, bulletStars);
    }

    private static int GetBulletStars(LevelData levelData, int bulletsLeft)
    {
        if (levelData.AllBullets - bulletsLeft <= levelData.goldBulletCount)
        {
            return 3;
        }

        int bulletsShot = levelData.AllBullets - levelData.goldBulletCount;

        // Procent pozostałych pocisków
        float bulletsShotProc = (bulletsLeft / (float)bulletsShot) * 100;
        if (bulletsShotProc >= 60f)
        {
            return 2;
        }

        if (bulletsShotProc >= 30f)
        {
            return 1;
        }

        return 0;
    }

    private static int GetLifeStars(int lifes)
    {
        return lifes;
    }
}
