using System;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Base of the game's singletons. Instance takes the live object of T in the scene, else an
    /// instance of the prefab named by [SingletonPrefab], else a new GameObject holding T.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        /// <summary>
        /// When set before base.Awake, the object survives scene loads.
        /// </summary>
        public bool IsDontDestroyable;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }

                if (instance == null)
                {
                    var attribute = (SingletonPrefabAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(SingletonPrefabAttribute));
                    var prefab = attribute == null ? null : Resources.Load<GameObject>(attribute.Name);
                    if (prefab != null)
                    {
                        instance = Instantiate(prefab).GetComponent<T>();
                    }
                }

                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }

                return instance;
            }
        }

        /// <summary>
        /// True while an instance is alive; never creates one.
        /// </summary>
        public static bool IsExist()
        {
            return instance != null;
        }

        protected virtual void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(this.gameObject);
                return;
            }

            instance = this as T;

            if (this.IsDontDestroyable)
            {
                DontDestroyOnLoad(this.gameObject);
            }
        }

        protected virtual void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
