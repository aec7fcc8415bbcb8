using System.Collections.Generic;

namespace Altevel
{
    /// <summary>
    /// Hands values from one scene to the next; the values live as long as the app.
    /// </summary>
    public static class LevelDataTransferer
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>Stores the value, replacing any value under the same key.</summary>
        public static void Add(string key, object value)
        {
            values[key] = value;
        }

        /// <summary>The value under the key, or null when there is none.</summary>
        public static object GetValueByKey(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value : null;
        }
    }
}
