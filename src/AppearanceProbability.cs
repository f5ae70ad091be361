using UnityEngine;

/// <summary>
/// A power-up placed on the track by PowerUpListener; the player running into it activates its power-up.
/// </summary>
public class AppearanceProbability : MonoBehaviour
{
	public PowerUpTypes powerUpType;
	
	void OnTriggerEnter(Collider other)
	{
		if (PlayerControllerHelper.instance == null || other != PlayerControllerHelper.instance.collider)
			return;
		GameManager.instance.activatePowerUp(powerUpType, true);
		Destroy(gameObject);
	}
}
