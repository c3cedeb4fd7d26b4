/*
 * Encrypts and decrypts strings with AES in CBC mode, turning text into Base64 ciphertext and back
 * again. Both directions build the algorithm through CreateSymmetricAlgorithm, with the same fixed
 * IV and a key repeated or cut to 16 bytes. So the same text and key always give the same
 * ciphertext, and decryption needs the exact key string used to encrypt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common.Mobile.Core.Utilities
{
    public static class StringHelper
    {
        private const string ENCRYPTION_KEY = "ENCRYPTION_KEY_PLACEHOLDER";
        public static string EncryptString(string plainSourceStringToEncrypt, string key = ENCRYPTION_KEY)
        {
            // The key text becomes bytes through Encoding.Default while the plaintext uses UTF-8;
            // DecryptString reads the key the same way, so the two stay in step.
            var encryptorKey = Encoding.Default.GetBytes(key);
            var encryptorReadableBytes = Encoding.UTF8.GetBytes(plainSourceStringToEncrypt);

            using (var symmentricKey = CreateSymmetricAlgorithm(encryptorKey))
            {
                using (ICryptoTransform encryptor = symmentricKey.CreateEncryptor())
                {
                    using (var memoryStreamBytes = new MemoryStream())
                    {
                        using (var cryptoStreamData = new CryptoStream(memoryStreamBytes, encryptor, CryptoStreamMode.Write))
                        {
                            cryptoStreamData.Write(encryptorReadableBytes, 0, encryptorReadableBytes.Length);
                            // FlushFinalBlock writes the last padded block; reading the memory
                            // stream before this would lose the tail of the ciphertext.
                            cryptoStreamData.FlushFinalBlock();

                            return Convert.ToBase64String(memoryStreamBytes.ToArray());
                        }
                    }
                }
            }
        }

        public static string DecryptString(string encryptedString, string key = ENCRYPTION_KEY)
        {
            var decryptorKey = Encoding.Default.GetBytes(key);
            // Throws FormatException if the input is not valid Base64.
            byte[] cipherBytes = Convert.FromBase64String(encryptedString);

            using (var symmentricKey = CreateSymmetricAlgorithm(decryptorKey))
            {
                using (ICryptoTransform decryptor = symmentricKey.CreateDecryptor())
                {
                    using (var memoryStreamSourceBytes = new MemoryStream(cipherBytes, 0, cipherBytes.Length))
                    {
                        using (var cryptoStreamData = new CryptoStream(memoryStreamSourceBytes, decryptor, CryptoStreamMode.Read))
                        {
                            // Reads the decrypted bytes as UTF-8, matching how EncryptString
                            // encoded the plaintext.
                            using (var streamReader = new StreamReader(cryptoStreamData, Encoding.UTF8))
                            {
                                return streamReader.ReadToEnd();
                            }
                        }
                    }
                }
            }
        }

        private static SymmetricAlgorithm CreateSymmetricAlgorithm(byte[] key)
        {
            var symmetricAlgorithm = Aes.Create();

            symmetricAlgorithm.BlockSize = 128;
            symmetricAlgorithm.KeySize = 128;
            symmetricAlgorithm.Mode = CipherMode.CBC;
            symmetricAlgorithm.Padding = PaddingMode.PKCS7;
            symmetricAlgorithm.IV = new byte[16];
            // The key is set last, from GetKey, which sizes it by the algorithm's smallest legal
            // key size.
            symmetricAlgorithm.Key = GetKey(key, symmetricAlgorithm);

            return symmetricAlgorithm;
        }

        /// <summary>
        /// Builds the key by cycling through the suggested bytes until it reaches
        /// LegalKeySizes[0].MinSize bits, which is 128 for AES, or 16 bytes. A 3-byte key k0 k1 k2
        /// becomes k0 k1 k2 k0 k1 and so on for 16 bytes, and a 20-byte key keeps only its first
        /// 16. An empty key throws DivideByZeroException at the modulo.
        /// </summary>
        private static byte[] GetKey(byte[] suggestedKey, SymmetricAlgorithm p)
        {
            var sourceBytesKey = suggestedKey;
            List<byte> bytesKey = new List<byte>();
            for (int i = 0; i < p.LegalKeySizes[0].MinSize; i += 8)
            {
                bytesKey.Add(sourceBytesKey[(i / 8) % sourceBytesKey.Length]);
            }

            return bytesKey.ToArray();
        }
    }
}
