/*
 * Makes the player jump, passing true, whenever a Player-layer collider enters this trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]

public class JumpTrigger : MonoBehaviour {

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
            PlayerController.instance.jump(true);
		}
	}
}
