using UnityEngine;
using System.Security.Cryptography;

namespace Altevel
{
    /// <summary>Crypto manager.</summary>
    public static class Crypto
    {
        #region Private Fields
        /// <summary>The provider.</summary>
        private static readonly ICryptoProvider provider;
        #endregion

        #region Public Methods
        /// <summary>Initializes static members of the <see cref="Crypto"/> class.</summary>
        static Crypto()
        {
#if UNITY_EDITOR
	        Crypto.provider = new CryptoProviderAndroid();
#elif UNITY_IOS
            Crypto.provider = new CryptoProviderIOS();
#elif UNITY_ANDROID
	        Crypto.provider = new CryptoProviderAndroid();
#else
            Crypto.provider = new CryptoProviderWin();
#endif
        }

        /// <summary>Encrypt data with ICryptoProvider.</summary>
        /// <param name="message">The message.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public static string Encrypt(this string message, string password)
        {
            return Crypto.provider.Encrypt(message, password);
        }

        /// <summary>Decrypt data with ICryptoProvider.</summary>
        /// <param name="message">The message.</param>
        /// <param name="passowrd">The passowrd.</param>
        /// <returns></returns>
        public static string Decrypt(this string message, string passowrd)
        {
            return Crypto.provider.Decrypt(message, passowrd);
        }
        #endregion
    }
}
