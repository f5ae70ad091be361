// stand-in for the engine's attribute giving a number field its slider range
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
