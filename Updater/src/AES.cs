using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Updater
{
    /// <summary>
    /// Encrypts the stored settings, user data and password with AES; the text goes out as
    /// Base64 on one line. Null or empty text passes through unchanged, and DeCrypt throws on
    /// text that was not made by EnCrypt.
    /// </summary>
    static class AES
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("Updater.Settings");

        private static Aes Create()
        {
            Aes aes = Aes.Create();
            using (var derive = new Rfc2898DeriveBytes("Updater user settings", Salt, 1000))
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
            }
            return aes;
        }

        public static string EnCrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            using (Aes aes = Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string DeCrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            using (Aes aes = Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
