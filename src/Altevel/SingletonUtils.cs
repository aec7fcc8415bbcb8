using UnityEngine;

namespace Altevel
{
    public static class SingletonUtils
    {
        /// <summary>
        /// True while an instance of T is alive; never creates one.
        /// </summary>
        public static bool IsExist<T>() where T : MonoBehaviour
        {
            return Singleton<T>.IsExist();
        }
    }
}
