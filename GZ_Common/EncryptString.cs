/*
 * Encrypts strings with DES to Base64 text and decrypts them back; both directions build their
 * cipher through CreateDes, so one key string yields the same key bytes and vector on either side.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GZ_Common
{
    /// <summary>
    /// 字符串加密: DES (CBC, 密钥兼作向量), 结果为 Base64. 同一明文总得到同一密文, 登录时可在 SQL 中比较.
    /// </summary>
    public class EncryptString
    {
        public static readonly string passKey = "GZ_2014k";

        public static string Encrypt(string text, string key)
        {
            using (DES des = CreateDes(key))
            {
                // A null text is encrypted as the empty string.
                byte[] input = Encoding.UTF8.GetBytes(text ?? string.Empty);
                byte[] output = des.CreateEncryptor().TransformFinalBlock(input, 0, input.Length);
                return Convert.ToBase64String(output);
            }
        }

        public static string Decrypt(string text, string key)
        {
            using (DES des = CreateDes(key))
            {
                byte[] input = Convert.FromBase64String(text);
                byte[] output = des.CreateDecryptor().TransformFinalBlock(input, 0, input.Length);
                return Encoding.UTF8.GetString(output);
            }
        }

        private static DES CreateDes(string key)
        {
            DES des = DES.Create();
            // DES needs an 8-byte key, so the key is padded with spaces or cut to exactly eight
            // ASCII characters; e.g. "abc" becomes "abc" followed by five spaces.
            byte[] keyBytes = Encoding.ASCII.GetBytes(key.PadRight(8).Substring(0, 8));
            des.Key = keyBytes;
            des.IV = keyBytes;
            return des;
        }
    }
}
