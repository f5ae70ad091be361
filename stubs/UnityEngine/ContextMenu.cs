// stand-in for the engine's attribute adding a method to a script's editor menu
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}
}
