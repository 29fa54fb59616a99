/*
 * Turns a string key into an AES key and IV by hashing it, then encrypts or decrypts UTF-8 text to
 * and from Base64. Both directions build their Aes through CreateAes. Any change to the mode,
 * padding or hashes must therefore be made there, or older save files and codes can no longer be
 * decoded.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 对称加密：AES-CBC，PKCS7 填充，密钥为 SHA256(key)，IV 为 MD5(key)，明文 UTF-8，密文 Base64。
/// 存档和兑换码都用它。
/// </summary>
public static class EncryptUtils
{
    /// <summary>
    /// 加密
    /// </summary>
    public static string symmetry_Encode(string data, string key)
    {
        using (Aes aes = CreateAes(key))
        using (ICryptoTransform encryptor = aes.CreateEncryptor())
        {
            byte[] plain = Encoding.UTF8.GetBytes(data);
            return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
        }
    }

    /// <summary>
    /// 解密，密文或密钥不对时抛出异常
    /// </summary>
    public static string symmetry_Decode(string data, string key)
    {
        using (Aes aes = CreateAes(key))
        using (ICryptoTransform decryptor = aes.CreateDecryptor())
        {
            byte[] cipher = Convert.FromBase64String(data);
            return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
        }
    }

    private static Aes CreateAes(string key)
    {
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        Aes aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        using (SHA256 sha = SHA256.Create())
        {
            // SHA-256 gives 32 bytes, which makes this AES-256, and MD5 gives 16 bytes, the AES
            // block size the IV needs. Because both come only from the key, the same text and key
            // always encode to the same Base64.
            aes.Key = sha.ComputeHash(keyBytes);
        }
        using (MD5 md5 = MD5.Create())
        {
            aes.IV = md5.ComputeHash(keyBytes);
        }
        return aes;
    }
}
