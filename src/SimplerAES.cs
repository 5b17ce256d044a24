/*
 * Encrypts and decrypts strings with a key made by hashing a secret with SHA-256. Encrypt puts a
 * new random IV in front of the cipher text and encodes the result as base64. Decrypt reads the IV
 * back from the first 16 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace WelviVio
{
    /// <summary>
    /// AES-256 in CBC mode with a fresh IV in front of each cipher text, written as base64 text.
    /// </summary>
    public class SimplerAES
    {
        private readonly byte[] key;

        public SimplerAES() : this("WelviVio") { }

        public SimplerAES(string secret)
        {
            using (SHA256 sha = SHA256.Create())
            {
                // SHA-256 always gives 32 bytes, so a secret of any length yields a 256-bit AES
                // key.
                key = sha.ComputeHash(Encoding.UTF8.GetBytes(secret));
            }
        }

        public string Encrypt(string plain)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                byte[] data = Encoding.UTF8.GetBytes(plain);
                // With the default PKCS7 padding, a 5-byte text becomes 16 cipher bytes. Adding
                // the 16-byte IV gives 32 bytes, which encode as 44 base64 characters.
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                byte[] all = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
                return Convert.ToBase64String(all);
            }
        }

        public string Decrypt(string encrypted)
        {
            byte[] all = Convert.FromBase64String(encrypted);
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                // The IV length is fixed at 16 because that is the AES block size, matching the
                // prefix Encrypt writes. Input shorter than 16 bytes fails in BlockCopy.
                byte[] iv = new byte[16];
                Buffer.BlockCopy(all, 0, iv, 0, 16);
                aes.IV = iv;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
