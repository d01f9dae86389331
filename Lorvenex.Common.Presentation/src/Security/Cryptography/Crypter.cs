using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Lorvenex.Security.Cryptography
{
    /// <summary>
    /// Encrypts and decrypts the texts the application keeps in its configuration: the
    /// LorvenexSecurity section (read by XmlRoleProvider) and stored credentials. Values written on
    /// one installation are read on another, so one application key is used, stated here in plain
    /// text. The result is Base64 of a random IV followed by the AES-CBC cipher text of the UTF-8
    /// input.
    /// </summary>
    public static class Crypter
    {
        private const string ApplicationKey = "Lorvenex.Common.Presentation configuration key";

        private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes(ApplicationKey));

        public static string Encrypt(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }

            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
                var result = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                return Convert.ToBase64String(result);
            }
        }

        /// <summary>
        /// Throws FormatException or CryptographicException for text that Encrypt did not make.
        /// </summary>
        public static string Decrypt(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }

            var data = Convert.FromBase64String(text.Trim());

            using (var aes = Aes.Create())
            {
                var ivLength = aes.BlockSize / 8;
                if (data.Length < ivLength)
                {
                    throw new CryptographicException("Encrypted text too short.");
                }

                aes.Key = Key;
                var iv = data.AsSpan(0, ivLength).ToArray();
                return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(ivLength), iv));
            }
        }
    }
}
