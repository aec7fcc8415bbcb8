/*
 * Unity property attribute that carries a property name, as placed on the Min, Max and Value
 * fields of Range and LimitedValue. It also carries an ExecuteInEditMode flag, which the
 * one-argument constructor sets to true.
 */
using UnityEngine;


	public class SerializePropertyAttribute : PropertyAttribute
	{
        public readonly string Name;
        public readonly bool ExecuteInEditMode;

      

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
