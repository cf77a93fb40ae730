/*
 * Each encryption draws a fresh salt and nonce, so encrypting the same text twice gives different
 * tokens; decryption reads both back from the token's header.
 */
using System.Security.Cryptography;
using System.Text;

namespace SecureShare.Mobile.Services
{
    /// <summary>
    /// Encrypts text under a passphrase with AES-GCM, the key derived by PBKDF2-SHA256. The token is
    /// Base64 of salt, nonce, tag and ciphertext.
    /// </summary>
    public class MessageCipher
    {
        /// <summary>
        /// The header is 44 bytes and the ciphertext has the length of the UTF-8 text, so "hi"
        /// becomes 46 bytes, that is 64 Base64 characters.
        /// </summary>
        private const int SaltSize = 16, NonceSize = 12, TagSize = 16, HeaderSize = SaltSize + NonceSize + TagSize;

        public string EncryptText(string plainText, string passphrase)
        {
            var salt = RandomNumberGenerator.GetBytes(SaltSize);
            var nonce = RandomNumberGenerator.GetBytes(NonceSize);
            var plain = Encoding.UTF8.GetBytes(plainText);
            var tag = new byte[TagSize];
            var cipher = new byte[plain.Length];
            using var aes = new AesGcm(DeriveKey(passphrase, salt), TagSize);
            aes.Encrypt(nonce, plain, cipher, tag);
            return Convert.ToBase64String([.. salt, .. nonce, .. tag, .. cipher]);
        }

        public string DecryptText(string token, string passphrase)
        {
            var data = Convert.FromBase64String(token);
            // A token decoding to fewer than 44 bytes gives a negative length and throws; a wrong
            // passphrase or altered bytes make Decrypt throw on the tag check.
            var plain = new byte[data.Length - HeaderSize];
            using var aes = new AesGcm(DeriveKey(passphrase, data[..SaltSize]), TagSize);
            aes.Decrypt(data.AsSpan(SaltSize, NonceSize), data.AsSpan(HeaderSize), data.AsSpan(SaltSize + NonceSize, TagSize), plain);
            return Encoding.UTF8.GetString(plain);
        }

        /// <summary>
        /// A 32-byte key selects AES-256, and the same passphrase and salt always yield the same
        /// key.
        /// </summary>
        private static byte[] DeriveKey(string passphrase, byte[] salt) =>
            Rfc2898DeriveBytes.Pbkdf2(passphrase, salt, 100_000, HashAlgorithmName.SHA256, 32);
    }
}
