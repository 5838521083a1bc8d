// Stand-in for the USecurity asset (Assets.USecurity): AES and MD5 over UTF-8 text, base64/hex output.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Assets.USecurity
{
    public static class AES
    {
        // Key and IV both come from the password, so the same input always gives the same output.
        static Aes Create(string password, out byte[] iv)
        {
            byte[] hash = SHA512.HashData(Encoding.UTF8.GetBytes(password));
            Aes aes = Aes.Create();
            aes.Key = hash.AsSpan(0, 32).ToArray();
            iv = hash.AsSpan(32, 16).ToArray();
            return aes;
        }

        public static string Encrypt(string value, string password)
        {
            byte[] iv;
            using (Aes aes = Create(password, out iv))
            {
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(value), iv));
            }
        }

        public static string Decrypt(string value, string password)
        {
            byte[] iv;
            using (Aes aes = Create(password, out iv))
            {
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(value), iv));
            }
        }
    }

    public static class Md5
    {
        public static string ComputeHash(string input)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        }
    }
}
