/*
 * Encrypts a string to Base64 text with Rijndael in CBC mode, and decrypts that text back, using a
 * key and IV supplied as strings. Both methods convert the key and IV to bytes with UTF-8, so
 * Decrypt needs exactly the strings Encrypt used. Each call builds its own algorithm object, and
 * the methods share no state.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Diagnostics;

namespace Fenletor.CalvaZa.Core.Utils.Cryptography {
    public class AesUtil {

        /// <summary>
        /// The UTF-8 bytes of key must total 16, 24 or 32, and those of IV must total 16 (the
        /// default 128-bit block), or assigning them throws CryptographicException. For example, a
        /// 16-character ASCII key gives a 128-bit key.
        /// </summary>
        public static string Encrypt(string plainText, string key, string IV) {
            Trace.WriteLine("Crypting the token...", "INFO");
            string result;
            RijndaelManaged rijndaelManaged = new RijndaelManaged {
                Key = Encoding.UTF8.GetBytes(key),
                IV = Encoding.UTF8.GetBytes(IV),
                Mode = CipherMode.CBC
            };
            ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV);
            using (MemoryStream memoryStream = new MemoryStream()) {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
                    using (StreamWriter streamWriter = new StreamWriter(cryptoStream)) {
                        streamWriter.Write(plainText);
                        streamWriter.Flush();
                    }
                    // The Base64 is taken only after the StreamWriter's using block ends.
                    // Disposing the writer closes the CryptoStream, which writes the final padded
                    // block; reading any earlier would miss it. ToArray still works on the
                    // now-closed MemoryStream.
                    result = Convert.ToBase64String(memoryStream.ToArray());
                }
            }
            return result;
        }
        /// <summary>
        /// cipherText is the Base64 ciphertext from Encrypt. Decrypting needs the same
        /// key and IV strings. Bad Base64 throws FormatException, and a wrong key usually throws
        /// CryptographicException on padding.
        /// </summary>
        public static string Decrypt(string cipherText, string key, string IV) {
            Trace.WriteLine("Decrypting the token...", "INFO");
            byte[] buffer = Convert.FromBase64String(cipherText);
            string result;
            RijndaelManaged rijndaelManaged = new RijndaelManaged {
                Key = Encoding.UTF8.GetBytes(key),
                IV = Encoding.UTF8.GetBytes(IV),
                Mode = CipherMode.CBC
            };
            ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor(rijndaelManaged.Key, rijndaelManaged.IV);
            using (MemoryStream memoryStream = new MemoryStream(buffer)) {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read)) {
                    using (StreamReader streamReader = new StreamReader(cryptoStream)) {
                        // ReadToEnd decodes the plaintext as UTF-8 when no byte-order mark is
                        // present, which matches the StreamWriter default used by Encrypt.
                        result = streamReader.ReadToEnd();
                    }
                }
            }
            return result;
        }
    }
}
