using System;
using System.Security.Cryptography;
using System.Text;

namespace Eel
{
    /// <summary>
    /// The key exchange of a signed report: a fresh AES key, sent encrypted with the server's RSA
    /// public key.
    /// </summary>
    public class RSA
    {
        private const string KeyChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// A random 16-character key for AES-128.
        /// </summary>
        public string AESGenerateKey()
        {
            var key = new StringBuilder();
            for (int i = 0; i < 16; i++)
            {
                key.Append(KeyChars[RandomNumberGenerator.GetInt32(KeyChars.Length)]);
            }
            return key.ToString();
        }

        /// <summary>
        /// plain in UTF-8, encrypted with PKCS#1 v1.5 padding under the base64 DER public key, as
        /// base64.
        /// </summary>
        public string EncryptByPublicKey(string plain, string publicKey)
        {
            using (System.Security.Cryptography.RSA rsa = System.Security.Cryptography.RSA.Create())
            {
                rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(publicKey), out _);
                return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(plain), RSAEncryptionPadding.Pkcs1));
            }
        }
    }

    public static class UEncrypt
    {
        /// <summary>
        /// The MD5 of text in UTF-8, as lower-case hex.
        /// </summary>
        public static string GetMD5Hash(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                var hex = new StringBuilder();
                foreach (byte b in hash)
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}
