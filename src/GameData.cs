/*
 * Game-wide constants: layer names with lookups for their indices, starting lives, bullet count
 * and money per star count.
 */
using UnityEngine;

public class GameData {

    public const string BULLET_LAYER_NAME = "Bullet";
    public const string ENEMY_LAYER_NAME = "Enemy";
    public const int PLAYER_LIFES = 3;
    public const int NORMAL_BULLETS = 3;

    /// <summary>
    /// Resolved through LayerMask.NameToLayer on every read, which gives -1 when no layer has that
    /// name.
    /// </summary>
    public static int BULLET_LAYER { get { return LayerMask.NameToLayer(BULLET_LAYER_NAME); } }
    public static int ENEMY_LAYER { get { return LayerMask.NameToLayer(ENEMY_LAYER_NAME); } }

    public const int ZERO_STARS_MONEY = 0;
    public const int ONE_STAR_MONEY = 100;
    public const int TWO_STARS_MONEY = 200;
    public const int THREE_STARS_MONEY = 300;

    public const int REVIVE_PRIZE = 300;
}
