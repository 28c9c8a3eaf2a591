using System;
using System.Security.Cryptography;
using System.Text;

namespace MojoCube.Api.Text
{
    /// <summary>
    /// Reversible encryption of ids in URLs: AES, written as hex so that it is safe in a query.
    /// </summary>
    public class Security
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("MojoCube.Website");

        public static string EncryptString(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (Aes aes = Create())
                return BitConverter.ToString(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length)).Replace("-", "");
        }

        public static string DecryptString(string text)
        {
            // Each pair of hex digits makes one byte, so an odd last digit is dropped. A pair that
            // is not hex throws.
            byte[] data = new byte[text.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            using (Aes aes = Create())
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
        }

        private static Aes Create()
        {
            Aes aes = Aes.Create();
            aes.Key = Key;
            aes.IV = Key;
            return aes;
        }
    }
}
