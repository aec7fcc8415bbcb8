/*
 * Gives MonoBehaviour subclasses typed access to one, two or three components through protected
 * properties. Each property passes its private backing field by ref to a GetComponent or
 * GetComponentInChildren helper overload, so the lookup can fill that field. The Inspector flag
 * CacheInChildren decides which of the two lookups every property of the instance uses: the object
 * itself or its children.
 */
using UnityEngine;

namespace Altevel
{
    /// <summary>Base class for creating behavaur with cached components.
    /// Saves you from using GetComponent in each class instance.</summary>
    public abstract class AutocacheBehaviour<T> : MonoBehaviour where T : Component
    {
        /// <summary>
        /// Chosen per instance. The properties read it on each access, so changing it later
        /// switches the lookup used for a field that is not yet filled.
        /// </summary>
        public bool CacheInChildren;

        private T cache;
        protected T cachedComponent
        {
            get
            {
                // The extra true argument is passed only on the children path.
                return this.CacheInChildren ? this.GetComponentInChildren(ref this.cache, true) : this.GetComponent(ref this.cache);
            }
        }
    }

    /// <summary>
    /// Same pattern for two component types, with one CacheInChildren flag governing both fields.
    /// </summary>
    public abstract class AutocacheBehaviour<T1, T2> : MonoBehaviour where T1 : Component where T2 : Component
    {
        public bool CacheInChildren;

        private T1 cache1;
        protected T1 cachedComponent1
        {
            get
            {
                return this.CacheInChildren ? this.GetComponentInChildren(ref this.cache1, true) : this.GetComponent(ref this.cache1);
            }
        }

        private T2 cache2;

        protected T2 cachedComponent2
        {
            get
            {
                return this.CacheInChildren ? this.GetComponentInChildren(ref this.cache2, true) : this.GetComponent(ref this.cache2);
            }
        }
    }

    /// <summary>
    /// Three-type variant; all three properties follow the single CacheInChildren flag.
    /// </summary>
    public abstract class AutocacheBehaviour<T1, T2, T3> : MonoBehaviour where T1 : Component where T2 : Component where T3 : Component
    {
        public bool CacheInChildren;

        private T1 cache1;
        protected T1 cachedComponent1
        {
            get
            {
                return this.CacheInChildren ? this.GetComponentInChildren(ref this.cache1, true) : this.GetComponent(ref this.cache1);
            }
        }

        private T2 cache2;
        protected T2 cachedComponent2
        {
            get
            {
                return this.CacheInChildren ? this.GetComponentInChildren(ref this.cache2, true) : this.GetComponent(ref this.cache2);
            }
        }

        private T3 cache3;
        protected T3 cachedComponent3
        {
            get
            {
                return this.CacheInChildren ? this.GetComponentInChildren(ref this.cache3, true) : this.GetComponent(ref this.cache3);
            }
        }


    }
}
