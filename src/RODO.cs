/*
 * Opens the consent panel from resources when the saved flag is unset; otherwise calls
 * Globals.OnRodoAccepted at once.
 */
using UnityEngine;

public static class RODO
{
    public static void TryOpenRODOPanel()
    {
        PlayerData playerData = UserPreferences.instance.playerData;
        
        if(!playerData.RODOAccepted)
        {
            Object.Instantiate(Resources.Load("RODO_Info"));
        }
        else
        {
            Globals.instance.OnRodoAccepted();
            return;
        }
    }
}
