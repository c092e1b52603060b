using System;

namespace ZALVIRA
{
	/// <summary>
	/// Marks a method to be shown as a button in the editor; it does nothing at run time.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class ExposeMethodInEditor : Attribute
	{
	}
}
