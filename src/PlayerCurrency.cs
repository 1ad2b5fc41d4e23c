/*
 * Keeps the player's coin balance inside the shared player data and signals OnMoneyValueChanged
 * after every change; nothing here saves it.
 */
using Observable;

public class PlayerCurrency
{
    public static Subject OnMoneyValueChanged = new Subject();

    public static int Money { get => UserPreferences.instance.playerData.money;
                               private set => UserPreferences.instance.playerData.money = value; }
    public static bool HaveMoney(int value)
    {
        return Money >= value;
    }

    public static void AddMoney(int value)
    {
        Money += value;
        OnMoneyValueChanged.Rise();
    }

    /// <summary>
    /// Returns false and leaves the balance untouched when it is short, e.g. 500 coins against a
    /// cost of 600; a cost of exactly 500 succeeds and leaves 0.
    /// </summary>
    public static bool ConsumeMoney(int value)
    {
        if(!HaveMoney(value))
        {
            return false;
        }
        
        Money -= value;
        OnMoneyValueChanged.Rise();
        return true;
    }
}
