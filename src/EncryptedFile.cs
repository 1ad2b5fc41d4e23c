/*
 * Text files in the persistent data folder, stored DES-encrypted as Base64 so that saved progress
 * and player data cannot be read or edited as plain text.
 */
using System.IO;
using UnityEngine;

public static class EncryptedFile
{
    // DES key and IV: exactly 8 ASCII characters.
    private const string KEY = "s4veF1le";

    private static string GetPath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    public static void WriteFile(string fileName, string text)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetPath(fileName), DES.EncryptToBase64(text, KEY));
    }

    public static string ReadFile(string fileName)
    {
        return DES.DecryptFromBase64(File.ReadAllText(GetPath(fileName)), KEY);
    }

    public static bool FileExists(string fileName)
    {
        return File.Exists(GetPath(fileName));
    }
}
