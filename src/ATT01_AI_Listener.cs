using UnityEngine;

/// <summary>
/// The boss's thrown attack: leaves the boss's point in its lane and runs back along the track
/// toward the player; touching the player trips them.
/// </summary>
public class ATT01_AI_Listener : AITemplate
{
	public float throwSpeed=0.4f;
	
	public float lifeTime=4;
	
	private float preTime;
	
	private bool started;
	
	public void StartAI(PlatformLink pLink,int guidarId,float horMove)
	{
		currentPlatform=pLink;
		
		currentIndex=guidarId;
		
		subDistance=guidarId*pLink.pointStep;
		
		SetHorizontal(horMove);
		
		speed=-throwSpeed;
		
		FectchNext();
		
		GameManager.instance.onPauseGame+=OnGamePause;
		
		started=true;
	}
	
	void FixedUpdate()
	{
		if(!started||paused)
			return;
		
		if(!currentPlatform||preTime>lifeTime)
		{
			Destroy(gameObject);
			return;
		}
		
		preTime+=Time.fixedDeltaTime;
		
		FectchNext();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!started||!pcHelper||pcHelper.collider!=other)
			return;
		
		PlayerPowerUpListener.instance.Trip();
		
		Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		if(started)
			GameManager.instance.onPauseGame-=OnGamePause;
	}
}
