// Stand-in for the balance-tuning tool's marker attributes: they only name the group a value is shown in.
using System;

/// <summary>
/// Marks a class whose values the balance tool shows under the group name.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
public class BalanceAttribute : Attribute
{
	public BalanceAttribute(string group)
	{
	}
}

namespace BalanceMonitor.V1
{
	/// <summary>
	/// Marks a field whose value the balance tool shows under the group name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
	public class BalanceAttribute : Attribute
	{
		public BalanceAttribute(string group)
		{
		}
	}
}
