// Stand-in for the engine's rigid body; its presence lets a collider take part in trigger contacts.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
	}
}
