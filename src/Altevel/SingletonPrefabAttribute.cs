using System;

namespace Altevel
{
    /// <summary>
    /// Names the Resources prefab that Singleton&lt;T&gt;.Instance instantiates when no object of T is live.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SingletonPrefabAttribute : Attribute
    {
        public readonly string Name;

        public SingletonPrefabAttribute(string name)
        {
            this.Name = name;
        }
    }
}
