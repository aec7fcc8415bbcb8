using UnityEngine;

// ReSharper disable once InconsistentNaming
namespace Altevel
{
    /// <summary>Encrypts and decrypts text with a password; one implementation per platform.</summary>
    public interface ICryptoProvider
    {
        string Encrypt(string message, string password);

        string Decrypt(string message, string password);
    }

    /// <summary>Platform independent crypto layer.
    /// Each platform should have its realisation.</summary>
    public class CryptoProviderAndroid : ICryptoProvider
    {
        /// <summary>
        /// Each call creates a handle to the Java class and disposes it when the using block ends.
        /// That class must ship with the Android build.
        /// </summary>
        public string Encrypt(string message, string password)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.altevel.crypto.CryptoProvider"))
            {
                return jc.CallStatic<string>("encrypt", message, password);
            }
        }

        /// <summary>
        /// This must use the same Java class as Encrypt, so that text encrypted there decrypts
        /// here.
        /// </summary>
        public string Decrypt(string message, string password)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.altevel.crypto.CryptoProvider"))
            {
                return jc.CallStatic<string>("decrypt", message, password);
            }
        }
    }

    /// <summary>Platform independent crypto layer.
    /// Each platform should have its realisation.</summary>
    public class CryptoProviderIOS : ICryptoProvider
    {
        [System.Runtime.InteropServices.DllImport("_Internal")]
        private static extern string NativeEncrypt(string message, string password);

        [System.Runtime.InteropServices.DllImport("_Internal")]
        private static extern string NativeDecrypt(string message, string password);

        public string Encrypt(string message, string password)
        {
            return message;
        }

        public string Decrypt(string message, string password)
        {
            return message;
        }
    }
}
