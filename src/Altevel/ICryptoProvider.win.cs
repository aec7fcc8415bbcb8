using UnityEngine;
using System.Security.Cryptography;

// xml
using System.Xml.Serialization;
using System.IO.IsolatedStorage;

namespace Altevel
{
    /// <summary>Platform independent crypto layer.
    /// Each platform should have its realisation.</summary>
    public partial class CryptoProviderWin : ICryptoProvider
    {
        // Key size may be 128, 192, 256;
        private const int KEY_SIZE = 256;
        /// <summary>
        /// Changing this value makes strings encrypted with the old one undecryptable.
        /// </summary>
        private const string VECTOR = "8947az34awl34kjq";

        /// <summary>
        /// Both directions use AesManaged through this partial class's generic helpers, so they
        /// must stay on the same algorithm.
        /// </summary>
        public string Encrypt(string value, string password)
        {
            return Encrypt<AesManaged>(value, password); // AES is a symmetric key encryption algorithm that uses a block cipher..
        }

        public string Decrypt(string value, string password)
        {
            return Decrypt<AesManaged>(value, password);
        }
    }
}
