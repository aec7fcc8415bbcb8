/*
 * Marker Unity property attribute allowed on fields and on enum types; it holds no data.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
public class EnumFlagsAttribute : PropertyAttribute {
}
