// Replacement for the Standard Assets CrossPlatformInputManager: virtual axes by name, else UnityEngine.Input.
using System.Collections.Generic;
using UnityEngine;

public static class CrossPlatformInputManager
{
	private static readonly Dictionary<string, VirtualAxis> virtualAxes = new Dictionary<string, VirtualAxis>();

	/// <summary>
	/// Registers the axis under its name; a later axis of the same name replaces an earlier one.
	/// </summary>
	public static void RegisterVirtualAxis(VirtualAxis axis)
	{
		virtualAxes[axis.name] = axis;
	}

	public static void UnRegisterVirtualAxis(string name)
	{
		virtualAxes.Remove(name);
	}

	/// <summary>
	/// The value of the registered virtual axis of that name, else UnityEngine.Input.GetAxis(name).
	/// </summary>
	public static float GetAxis(string name)
	{
		VirtualAxis axis;
		if (virtualAxes.TryGetValue(name, out axis))
		{
			return axis.GetValue;
		}
		return Input.GetAxis(name);
	}

	public class VirtualAxis
	{
		private float value;

		public VirtualAxis(string name)
		{
			this.name = name;
		}

		public string name { get; private set; }

		public float GetValue
		{
			get { return this.value; }
		}

		public void Update(float value)
		{
			this.value = value;
		}

		public void Remove()
		{
			UnRegisterVirtualAxis(this.name);
		}
	}
}
