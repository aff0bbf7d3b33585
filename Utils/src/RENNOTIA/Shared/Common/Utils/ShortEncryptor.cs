/*
 * Turns a 14-character string into a short, URL-friendly token with AES-CBC, and turns the token
 * back. Both methods build their cipher from the same static Key and IV. A token therefore only
 * decrypts with the values set here, and a given input always yields the same token.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace RENNOTIA.Shared.Common.Utils
{
    public static class ShortEncryptor
    {
        // ⚠️ کلید و IV باید ثابت باشند (16 کاراکتر = 128 بیت)
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("AES_KEY_16_CHARS"); // طول 16
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("AES_IV__16_CHARS"); // طول 16

        public static string EncryptShort(string input)
        {
            // 14 ASCII characters give 14 bytes, which PKCS7 pads to one 16-byte block; its
            // 24-character Base64 ends in '==' and is trimmed to 22 characters.
            if (input.Length != 14)
            {
                throw new ArgumentException("Input must be 14 characters.");
            }
            using var aes = Aes.Create();
            aes.Key = Key;
            aes.IV = IV;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            using var enc = aes.CreateEncryptor();
            var inputBytes = Encoding.UTF8.GetBytes(input);
            var cipherBytes = enc.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
            return Convert.ToBase64String(cipherBytes)
                .TrimEnd('=')       // حذف padding Base64
                .Replace('+', '-')  // ایمن برای URL
                .Replace('/', '_'); // ایمن برای URL
        }

        public static string DecryptShort(string shortBase64)
        {
            var base64 = shortBase64.Replace('-', '+').Replace('_', '/');
            // Restores the trimmed '=' so FromBase64String accepts the text: 22 characters leave
            // 22 % 4 = 2, so two '=' are added.
            int padding = base64.Length % 4;
            if (padding > 0) base64 += new string('=', 4 - padding);

            // Malformed text throws here, and a wrong or altered token usually fails the padding
            // check in TransformFinalBlock.
            var cipherBytes = Convert.FromBase64String(base64);
            using var aes = Aes.Create();
            aes.Key = Key;
            aes.IV = IV;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            using var dec = aes.CreateDecryptor();
            var plainBytes = dec.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
            return Encoding.UTF8.GetString(plainBytes);
        }
    }
}
