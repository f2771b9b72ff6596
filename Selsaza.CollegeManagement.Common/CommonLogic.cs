/*
 * Provides static helpers that wrap HttpUtility URL and HTML encoding, plus a pair that encrypts a
 * string to Base64 ciphertext and decrypts it back. The static constructor reads the pass key once
 * from AppVariables.PassKey, which throws when the setting is missing. Encrypt and Decrypt each
 * rebuild the same 32-byte key from that pass key and use Rijndael in CBC mode with a fixed init
 * vector. Decrypt can therefore only reverse text that Encrypt produced under the same PassKey
 * setting.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Selsaza.CollegeManagement.Common
{
    /// <summary>
    /// Description of CommonLogic.
    /// </summary>
    public static class CommonLogic
    {
        private const string InitVector = "IV_PLACEHOLDER16";
        /// <summary>
        /// The size is in bits, so KeySize/8 asks PasswordDeriveBytes for 32 key bytes.
        /// </summary>
        private const int KeySize = 256;
        private static string _passKey;

        /// <summary>
        /// Runs once, before the first member is used; if PassKey throws, every later use of the
        /// class fails with TypeInitializationException.
        /// </summary>
        static CommonLogic()
        {
            _passKey = AppVariables.PassKey();
        }

        #region -   Url & Html Encode\Decode   -

        /// <summary>
        /// Urls the encode.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns encoded value.</returns>
        public static string UrlEncode(string value)
        {
            return HttpUtility.UrlEncode(value);
        }

        /// <summary>
        /// Urls the decode.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns decoded value.</returns>
        public static string UrlDecode(string value)
        {
            return HttpUtility.UrlDecode(value);
        }

        /// <summary>
        /// HTMLs the encode.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns encoded value.</returns>
        public static string HtmlEncode(string value)
        {
            return HttpUtility.HtmlEncode(value);
        }

        /// <summary>
        /// HTMLs the decode.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns decoded value.</returns>
        public static string HtmlDecode(string value)
        {
            return HttpUtility.HtmlDecode(value);
        }

        #endregion

        /// <summary>
        /// Encrypts the specified plain text.
        /// </summary>
        /// <param name="plainText">The plain text.</param>
        /// <returns>Returns encrypted text.</returns>
        public static string Encrypt(string plainText)
        {
            // The IV must be one block long, which is 16 bytes at Rijndael's default 128-bit block
            // size.
            byte[] initVectorBytes = Encoding.UTF8.GetBytes(InitVector);
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            // With no salt, the same pass key always yields the same key bytes, which is what lets
            // Decrypt rebuild the key.
            var password = new PasswordDeriveBytes(_passKey, null);
            byte[] keyBytes = password.GetBytes(KeySize/8);

            // Padding defaults to PKCS7, so 5 plaintext bytes become 16 cipher bytes and 16 become
            // 32.
            var symmetricKey = new RijndaelManaged {Mode = CipherMode.CBC};

            ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);

            var memoryStream = new MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
            // Pads and writes the last block; without it the final block would be missing from
            // memoryStream.
            cryptoStream.FlushFinalBlock();

            byte[] cipherTextBytes = memoryStream.ToArray();

            memoryStream.Close();
            cryptoStream.Close();

            return Convert.ToBase64String(cipherTextBytes);
        }

        public static string Decrypt(string cipherText)
        {
            // These bytes must equal the ones Encrypt used; for ASCII-only text, ASCII and UTF-8
            // give identical bytes.
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(InitVector);
            // Throws FormatException when the input is not valid Base64.
            byte[] cipherTextBytes = Convert.FromBase64String(cipherText);

            var password = new PasswordDeriveBytes(_passKey, null);
            byte[] keyBytes = password.GetBytes(KeySize/8);

            var symmetricKey = new RijndaelManaged {Mode = CipherMode.CBC};

            ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

            // Plaintext is never longer than its padded ciphertext, so this buffer is large
            // enough.
            var plainTextBytes = new byte[cipherTextBytes.Length];

            // A wrong key or altered ciphertext fails the padding check here with
            // CryptographicException; the returned count excludes the padding.
            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

            memoryStream.Close();
            cryptoStream.Close();

            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }
    }
}
