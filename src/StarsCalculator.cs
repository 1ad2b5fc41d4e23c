/*
 * Rates a finished level from 0 to 3 stars as the lower of a lives score, which is the life count
 * itself, and a bullets score.
 */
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
        // With 2 gold bullets and a normal count of 10, bulletsLeft 10 means 2 spent, giving 3
        // stars; bulletsLeft 7 is 70% of the normal bullets, giving 2, and 4 is 40%, giving 1.
        if (levelData.AllBullets - bulletsLeft <= levelData.goldBulletCount)
        {
            return 3;
        }

        int normalBullets = levelData.AllBullets - levelData.goldBulletCount;

        // Procent pozostałych pocisków
        float bulletsLeftPercent = (bulletsLeft / (float)normalBullets) * 100;
        if (bulletsLeftPercent >= 60f)
        {
            return 2;
        }

        if (bulletsLeftPercent >= 30f)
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
