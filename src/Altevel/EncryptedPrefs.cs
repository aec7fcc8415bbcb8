/*
 * Wraps PlayerPrefs so that every value is stored as encrypted text. Typed values are first turned
 * into invariant-culture strings and then encrypted with the fixed PASSWORD through the string
 * Encrypt extension. Reads reverse these steps. A key that is missing returns the caller's
 * default, and nothing is decrypted.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// PlayerPrefs whose values are stored encrypted through Crypto.
    /// </summary>
    public static class EncryptedPrefs
    {
        /// <summary>
        /// Changing this string stops values saved earlier from decrypting back to their text.
        /// </summary>
        private const string PASSWORD = "EncryptedPrefs";

        public static string GetString(string key, string defaultValue)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultValue;
            }

            return PlayerPrefs.GetString(key).Decrypt(PASSWORD);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value.Encrypt(PASSWORD));
        }

        /// <summary>
        /// Values are kept as invariant text.
        /// </summary>
        public static T GetValue<T>(string key, T defaultValue)
        {
            // A null result can only mean the key is missing, because a stored key always yields a
            // decrypted string.
            var text = GetString(key, null);
            // For example, SetBool(key, true) stores "True" and GetBool parses it back. Text that
            // cannot convert to T makes ChangeType throw instead of returning the default.
            return text == null ? defaultValue : (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }

        public static void SetValue<T>(string key, T value)
        {
            // The invariant culture keeps numbers such as 1.5 written with a dot on every device,
            // so GetValue can parse them back.
            SetString(key, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return GetValue(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            SetValue(key, value);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return GetValue(key, defaultValue);
        }

        public static void SetBool(string key, bool value)
        {
            SetValue(key, value);
        }
    }
}
