/*
 * Encrypts and decrypts strings with AES (Rijndael) in ECB mode, turning UTF-8 text into Base64
 * ciphertext and back. Each call builds its own RijndaelManaged transform from a fixed ASCII key
 * string, so calls share no state. Encryption uses passKey with PKCS7 padding, and decryption uses
 * key with zero padding.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class AESHelper : MonoBehaviour
{
    static string key
    {
        get
        {
            return "YOUR_AES_KEY_16B";
        }
    }

    static string passKey
    {
        get
        {
            return "YOUR_PASSKEY_16B";
        }
    }

    public static string AESDecrypt(string encryptionContent)
    {
        if (String.IsNullOrEmpty(encryptionContent))
        {
            Debug.LogError("encryptionContent:" + encryptionContent);
        }
        // The key bytes are the ASCII codes of the string, so its length must be 16, 24 or 32
        // characters for the Key setter to accept it.
        byte[] keyArray = Encoding.ASCII.GetBytes(key);
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
        rDel.Padding = PaddingMode.Zeros;
        ICryptoTransform cTransform = rDel.CreateDecryptor();
        // The input must be valid Base64 whose decoded length is a whole number of 16-byte blocks,
        // because ECB decrypts block by block.
        byte[] toEncryptArray = Convert.FromBase64String(encryptionContent);
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        return Encoding.UTF8.GetString(resultArray);
    }

    public static string AESEncrypt(string contentInfo)
    {
        byte[] keyArray = Encoding.ASCII.GetBytes(passKey);
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = rDel.CreateEncryptor();

        byte[] toEncryptArray = Encoding.UTF8.GetBytes(contentInfo);
        // PKCS7 pads to the next 16-byte boundary, so 5 UTF-8 bytes encrypt to 16 bytes and 16
        // bytes to 32, giving Base64 of 24 or 44 characters.
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        return Convert.ToBase64String(resultArray, 0, resultArray.Length);

    }
}
