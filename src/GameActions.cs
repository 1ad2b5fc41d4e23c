/*
 * Static event channels shared across scripts; GameController registers handlers on all of them
 * except OnInputEnableChanged, which it raises with false to block input and true to restore it.
 */
using Observable;

public class GameActions {

    public static Subject OnPlayerShoot = new Subject();
    public static Subject OnPlayerLostLife = new Subject();
    public static Subject OnEnemyDie = new Subject();
    public static Subject OnHostageDie = new Subject();
    public static Subject OnBulletDestroyed = new Subject();

    public static Subject<bool> OnInputEnableChanged = new Subject<bool>();

    public static Subject OnReviveUsed = new Subject();

    public static Subject OnPlayNext = new Subject();
    public static Subject OnBackToMenu = new Subject();
    public static Subject OnRestartLevel = new Subject();
}
