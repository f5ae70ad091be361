/*
 * When the player's own collider leaves this trigger, it clears the static bossBattle flag and
 * calls FixSpeed; other colliders are ignored.
 */
using UnityEngine;

public class BossModeExit : MonoBehaviour 
{
	public static bool bossBattle=false;
	
	private PlayerControllerHelper pcHelper{get{return PlayerControllerHelper.instance;}}
	
	private void OnTriggerExit (Collider other)
	{
		if (!pcHelper || pcHelper.collider != other) 
		{
			return;
		}
		bossBattle=false;
		
		pcHelper.FixSpeed();
	}
}
