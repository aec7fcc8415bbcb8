/*
 * Encrypts and decrypts strings with any SymmetricAlgorithm type T. Both directions build their
 * algorithm through CreateAlgorithm, so text can be read back only with the same password and T.
 * Plain text passes through UTF-8 bytes, and cipher text through Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Altevel
{
    /// <summary>
    /// The generic half of CryptoProviderWin: the key is derived from the password at KEY_SIZE bits,
    /// VECTOR is the IV, and the cipher text is kept as Base64.
    /// </summary>
    public partial class CryptoProviderWin
    {
        private static string Encrypt<T>(string value, string password) where T : SymmetricAlgorithm, new()
        {
            using (var algorithm = CreateAlgorithm<T>(password))
            using (var encryptor = algorithm.CreateEncryptor())
            {
                var bytes = Encoding.UTF8.GetBytes(value);
                // TransformFinalBlock encrypts the whole input in one call, padding included, and
                // Base64 turns the resulting bytes into a string.
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        private static string Decrypt<T>(string value, string password) where T : SymmetricAlgorithm, new()
        {
            using (var algorithm = CreateAlgorithm<T>(password))
            using (var decryptor = algorithm.CreateDecryptor())
            {
                // Text that is not Base64 makes FromBase64String throw a FormatException; a wrong
                // password or altered bytes can make TransformFinalBlock throw.
                var bytes = Convert.FromBase64String(value);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        private static T CreateAlgorithm<T>(string password) where T : SymmetricAlgorithm, new()
        {
            // VECTOR's ASCII bytes serve as both the PBKDF2 salt and the IV, so their length must
            // equal the algorithm's block size.
            var vector = Encoding.ASCII.GetBytes(VECTOR);
            var algorithm = new T();
            algorithm.KeySize = KEY_SIZE;
            // KEY_SIZE / 8 turns bits into bytes; a KEY_SIZE of 256 would give a 32-byte key from
            // 1000 SHA-256 iterations.
            algorithm.Key = Rfc2898DeriveBytes.Pbkdf2(password, vector, 1000, HashAlgorithmName.SHA256, KEY_SIZE / 8);
            algorithm.IV = vector;
            return algorithm;
        }
    }
}
