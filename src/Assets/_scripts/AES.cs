/*
 * Encrypts a string with AES in CBC mode, using the UTF-8 bytes of a key string as the key, and
 * returns Base64 of a fresh random IV followed by the ciphertext. Decrypt reverses this by taking
 * the first block-sized chunk as the IV. Both calls need the same key string, and its UTF-8 form
 * must be 16, 24 or 32 bytes or setting Key throws.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

internal class AES
{

    public static string Encrypt(string plainText, string keyString)
    {
        byte[] encryptedBytes;
        byte[] iv;
        using (Aes aesAlg = Aes.Create())
        {
            aesAlg.Key = Encoding.UTF8.GetBytes(keyString);
            aesAlg.GenerateIV();
            iv = aesAlg.IV;
            aesAlg.Mode = CipherMode.CBC;
            ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
            using (MemoryStream msEncrypt = new MemoryStream())
            {
                using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                {
                    using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                    {
                        swEncrypt.Write(plainText);
                    }
                }
                // Read only after the writer and crypto stream are disposed, because disposing
                // them writes the final padded block; ToArray still works on the closed
                // MemoryStream.
                encryptedBytes = msEncrypt.ToArray();
            }
        }
        byte[] combinedIvCt = new byte[iv.Length + encryptedBytes.Length];
        Array.Copy(iv, 0, combinedIvCt, 0, iv.Length);
        Array.Copy(encryptedBytes, 0, combinedIvCt, iv.Length, encryptedBytes.Length);
        // Example: 5 bytes of text pad to one 16-byte block, so 16 IV bytes plus 16 ciphertext
        // bytes give 32 bytes and a 44-character Base64 string.
        return Convert.ToBase64String(combinedIvCt);
    }

    public static string Decrypt(string combinedString, string keyString)
    {
        byte[] combinedIvCt = Convert.FromBase64String(combinedString);
        string plainText;
        using (Aes aesAlg = Aes.Create())
        {
            aesAlg.Key = Encoding.UTF8.GetBytes(keyString);
            // BlockSize is 128 bits for AES, so the IV is the first 16 bytes; shorter input makes
            // the cipher length negative and the allocation throws.
            byte[] iv = new byte[aesAlg.BlockSize / 8];
            byte[] cipherText = new byte[combinedIvCt.Length - iv.Length];
            Array.Copy(combinedIvCt, iv, iv.Length);
            Array.Copy(combinedIvCt, iv.Length, cipherText, 0, cipherText.Length);
            aesAlg.IV = iv;


            aesAlg.Mode = CipherMode.CBC;
            ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
            using (MemoryStream msDecrypt = new MemoryStream(cipherText))
            {
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                {
                    using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                    {
                        plainText = srDecrypt.ReadToEnd();
                    }
                }
            }
        }
        return plainText;
    }
}
