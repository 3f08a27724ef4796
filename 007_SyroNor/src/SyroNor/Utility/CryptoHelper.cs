using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SyroNor.Utility
{
    /// <summary>
    /// Encrypts settings such as passwords before they go into a settings file.
    /// </summary>
    public static class CryptoHelper
    {
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("SyroNor.Utility.CryptoHelper");

        /// <summary>
        /// Encrypts the text with a key derived from the hash id (AES); the result is Base64.
        /// </summary>
        public static string Encrypt(string hashId, string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            using (Aes aes = CreateAes(hashId))
            {
                aes.GenerateIV();
                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text);
                        crypto.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypts text made by <see cref="Encrypt"/> with the same hash id.
        /// </summary>
        /// <returns>The plain text, or an empty string when the text is empty or cannot be decrypted.</returns>
        public static string Decrypt(string hashId, string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted))
                return string.Empty;

            try
            {
                byte[] data = Convert.FromBase64String(encrypted);
                using (Aes aes = CreateAes(hashId))
                {
                    byte[] iv = new byte[aes.BlockSize / 8];
                    if (data.Length <= iv.Length)
                        return string.Empty;
                    Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                    aes.IV = iv;
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                        return Encoding.UTF8.GetString(plain);
                    }
                }
            }
            catch (FormatException)
            {
                return string.Empty;
            }
            catch (CryptographicException)
            {
                return string.Empty;
            }
        }

        private static Aes CreateAes(string hashId)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(hashId ?? string.Empty, Salt, 1000))
            {
                aes.Key = derive.GetBytes(32);
            }
            return aes;
        }
    }
}
