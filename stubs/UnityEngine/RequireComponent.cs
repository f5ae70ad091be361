// stand-in for the engine's attribute naming components a script needs beside it
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type t0) { m_Type0 = t0; }
	}
}
