/*
 * Attribute that records a Type for the marked field. The Type is read-only after construction.
 */
using UnityEngine;
using System;

namespace Altevel
{
    public class SerializeInterfaceAttribute : PropertyAttribute
    {
        public readonly Type PropertyType;

        public SerializeInterfaceAttribute(Type type)
        {
            this.PropertyType = type;
        }
    }
}
