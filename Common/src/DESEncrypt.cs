/*
 * Turns strings into uppercase hex DES ciphertext and back. Encrypt and Decrypt share one built-in
 * key, while CusEncrypt uses a second key, so Decrypt cannot read CusEncrypt output. Text is
 * handled as UTF-8 bytes, and the key bytes also serve as the IV.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    /// <summary>
    /// DES加密/解密类 (this project's own keys)
    /// </summary>
    public static class DESEncrypt
    {
        private const string Key = "CRMSYSdk";
        private const string CusKey = "CRMSYSck";

        public static string Encrypt(string s)
        {
            return Encrypt(s, Key);
        }

        public static string Decrypt(string s)
        {
            return Decrypt(s, Key);
        }

        /// <summary>
        /// 备份客户数据时加密地址和电话
        /// </summary>
        public static string CusEncrypt(string s)
        {
            return Encrypt(s, CusKey);
        }

        private static DESCryptoServiceProvider Provider(string key)
        {
            byte[] k = Encoding.ASCII.GetBytes(key);
            // DES needs an 8-byte key, so each key string must encode to exactly 8 ASCII bytes.
            // The defaults are CBC mode and PKCS7 padding, and with a fixed IV equal inputs always
            // give equal output.
            return new DESCryptoServiceProvider { Key = k, IV = k };
        }

        private static string Encrypt(string s, string key)
        {
            byte[] input = Encoding.UTF8.GetBytes(s ?? "");
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, Provider(key).CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                }
                StringBuilder ret = new StringBuilder();
                foreach (byte b in ms.ToArray())
                {
                    // X2 writes each byte as two uppercase hex digits, which Decrypt reads back in
                    // pairs.
                    ret.AppendFormat("{0:X2}", b);
                }
                return ret.ToString();
            }
        }

        private static string Decrypt(string s, string key)
        {
            // An empty string returns empty without decryption. An odd-length string loses its
            // last character because the length is halved.
            if (s == "") return "";
            byte[] input = new byte[s.Length / 2];
            for (int i = 0; i < input.Length; i++)
            {
                input[i] = Convert.ToByte(s.Substring(i * 2, 2), 16);
            }
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, Provider(key).CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
