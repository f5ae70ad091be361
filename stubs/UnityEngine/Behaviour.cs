// Stand-in for the engine's Behaviour: a component that can be enabled and disabled.
using System;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set { if (on == value) return; on = value; if (go != null) Refresh(go.activeInHierarchy); }
		}
	}
}
