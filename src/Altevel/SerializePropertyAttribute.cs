using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// This PropertyAttribute is used to add the affected property of value type to
    /// the Inspector.
    /// Usage:
    /// Place the attribute on top of a property that defined in a base class that will be inherited
    /// </summary>
    public class SerializePropertyAttribute : PropertyAttribute
    {
        public readonly string Name;

        public readonly bool ExecuteInEditMode;

        /// <summary>
        /// Name must match a property of the same class, as in Range, where field min is tagged
        /// "Min". This overload sets ExecuteInEditMode to true.
        /// </summary>
        public SerializePropertyAttribute(string propertyName)
        {
            this.Name = propertyName;
            this.ExecuteInEditMode = true;
        }

        public SerializePropertyAttribute(string propertyName, bool executeInEditMode)
        {
            this.Name = propertyName;
            this.ExecuteInEditMode = executeInEditMode;
        }
    }
}
