/*
 * When the player's collider first enters, it saves and leaves training through TrainManager,
 * starts the coin AI and destroys itself; the flag blocks repeat entries before the destroy takes
 * effect.
 */
using UnityEngine;

public class TrainExitPlatformListener : MonoBehaviour
{
	
	private bool triggered=false;
	
	private PlatformLink pLink=null;
	
	private PlayerControllerHelper pcHelper
	{
		get{return PlayerControllerHelper.instance;}
	}
	void OnTriggerEnter(Collider other)
	{
		if(pcHelper==null||other!=pcHelper.collider||triggered)
			return;
		
		triggered=true;
		
		//退出机制
		TrainManager.instance.SaveAndExit();
		
		ThreeLine_CoinPut.instance.StartAIInvoke();
		
		Destroy(gameObject);

	}
}
