/*
 * Holds the player's saved data: loaded on creation from the encrypted player file (a fresh
 * PlayerData when there is none) and written back by Save.
 */
using UnityEngine;

public class UserPreferences : Singleton<UserPreferences>
{
    private const string PLAYER_DATA_FILE = "player_data";

    public PlayerData playerData;

    private void Awake()
    {
        Load();
    }

    private void Load()
    {
        if (EncryptedFile.FileExists(PLAYER_DATA_FILE))
        {
            playerData = JsonUtility.FromJson<PlayerData>(EncryptedFile.ReadFile(PLAYER_DATA_FILE));
        }
        else
        {
            playerData = new PlayerData();
        }
    }

    public void Save()
    {
        EncryptedFile.WriteFile(PLAYER_DATA_FILE, JsonUtility.ToJson(playerData));
    }
}
