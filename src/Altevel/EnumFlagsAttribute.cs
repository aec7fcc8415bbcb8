/*
 * Empty marker attribute that can be placed on enums and fields, for Inspector drawing.
 */
using UnityEngine;

namespace Altevel
{
    [System.AttributeUsage(System.AttributeTargets.Enum | System.AttributeTargets.Field)]
    public class EnumFlagsAttribute : PropertyAttribute
    {

    }
}
