/*
 * Unity property attribute that records a Type given at construction.
 */
using UnityEngine;
using System;

public class SerializeInterfaceAttribute : PropertyAttribute 
{
	public readonly Type PropertyType;
	public SerializeInterfaceAttribute(Type type)
	{
		this.PropertyType= type;
	}
}
