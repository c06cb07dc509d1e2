// Stand-in for the maker's EncryptionManager (DALTATO.Encryption, not served by any registry).
// Encrypts with AES (System.Security.Cryptography) and gives URL-safe Base64, so the value can sit in a
// query string. The key is derived (SHA-256) from the DALTATO_URL_KEY environment variable, else from the
// machine-wide default below; the same setting must be used by whoever decrypts the link.
using System;
using System.Security.Cryptography;
using System.Text;

namespace DALTATO.Encryption
{
    public static class EncryptionManager
    {
        private const string DefaultPassphrase = "DALTATO.Workflow.Url";

        public static string EncryptUrl(string plainText)
        {
            if (plainText == null)
                return null;

            var passphrase = Environment.GetEnvironmentVariable("DALTATO_URL_KEY");
            if (string.IsNullOrEmpty(passphrase))
                passphrase = DefaultPassphrase;

            using (var aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(passphrase));
                aes.GenerateIV();
                var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);

                // The IV travels in front of the cipher text.
                var output = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, output, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, output, aes.IV.Length, cipher.Length);

                return Convert.ToBase64String(output).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }
    }
}
