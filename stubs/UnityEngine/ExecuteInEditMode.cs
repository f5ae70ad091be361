// stand-in for the engine's attribute letting a script run in the editor
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
