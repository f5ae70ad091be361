// stand-in for the engine's attribute giving a number field its slider range
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min, max;

		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
