/*
 * Encrypts and decrypts strings with DES and carries the ciphertext as Base64. Messages are UTF-8
 * and keys are ASCII, and the same key bytes serve as both key and IV, so text encrypted with a
 * key decrypts only with that same key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class DES
{
    public static string DecryptFromBase64(string base64, string key)
    {
        byte[] encryptedMessage = Convert.FromBase64String(base64);
        byte[] passwordBytes = Encoding.ASCII.GetBytes(key);

        return Decrypt(encryptedMessage, passwordBytes);
    }

    public static string Decrypt(byte[] encryptedMessageBytes, byte[] passwordBytes)
    {
        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        // DES needs an 8-byte key and IV, so the key string must encode to exactly 8 ASCII bytes
        // or creating the decryptor throws.
        ICryptoTransform ct = cryptoProvider.CreateDecryptor(passwordBytes, passwordBytes);

        CryptoStreamMode mode = CryptoStreamMode.Write;
        MemoryStream memStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memStream, ct, mode);
        cryptoStream.Write(encryptedMessageBytes, 0, encryptedMessageBytes.Length);
        // FlushFinalBlock processes the last block and strips the padding, after which the memory
        // stream holds the whole plaintext.
        cryptoStream.FlushFinalBlock();


        byte[] plainBytes = new byte[memStream.Length];
        memStream.Position = 0;
        memStream.Read(plainBytes, 0, plainBytes.Length);

        return Encoding.UTF8.GetString(plainBytes);
    }

    public static string EncryptToBase64(string message, string key)
    {
        byte[] messageBytes = Encoding.UTF8.GetBytes(message);
        byte[] passwordBytes = Encoding.ASCII.GetBytes(key);

        return Convert.ToBase64String(Encrypt(messageBytes, passwordBytes));
    }

    public static byte[] Encrypt(byte[] messageBytes, byte[] passwordBytes)
    {
        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        ICryptoTransform ct = cryptoProvider.CreateEncryptor(passwordBytes, passwordBytes);

        CryptoStreamMode mode = CryptoStreamMode.Write;
        MemoryStream memStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memStream, ct, mode);
        cryptoStream.Write(messageBytes, 0, messageBytes.Length);
        // Output is padded up to the 8-byte block size, so a 5-byte message gives 8 bytes of
        // ciphertext and an 8-byte message gives 16.
        cryptoStream.FlushFinalBlock();

        byte[] encryptedMessageBytes = new byte[memStream.Length];
        memStream.Position = 0;
        memStream.Read(encryptedMessageBytes, 0, encryptedMessageBytes.Length);

        return encryptedMessageBytes;
    }
}
