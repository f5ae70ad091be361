using UnityEngine;
using System.Collections;

/// <summary>
/// The chasing dragon: walks the player's track behind them at the player's speed plus an offset;
/// a trip brings it near, repeated trips close in, and after the trip it falls back out of the chase.
/// </summary>
public class DragonAutoMove : AITemplate
{
	public static DragonAutoMove dam_Instance;
	
	public float speedUpValue=0.05f;
	
	public float fallBackValue=0.1f;
	
	public float leaveDistance=30;
	
	[HideInInspector]
	public bool enableDragon;
	
	private bool startAI;
	
	private float speedOff;
	
	void Awake()
	{
		dam_Instance=this;
	}
	
	void Start()
	{
		GameManager.instance.onPauseGame+=OnGamePause;
	}
	
	void OnDestroy()
	{
		GameManager.instance.onPauseGame-=OnGamePause;
	}
	
	/// <summary>
	/// Starts the chase at the run's start: the dragon shows behind the player, then falls back.
	/// </summary>
	public void StartAI()
	{
		startAI=true;
		
		StartCoroutine(lateStartAI());
	}
	
	IEnumerator lateStartAI()
	{
		while(!pcHelper||!pcHelper.CurrentPlatform)
			yield return null;
		
		ResetDragon();
		
		resetSpeed();
	}
	
	/// <summary>
	/// Puts the dragon dragonNearDistance behind the player.
	/// </summary>
	public void ResetDragon()
	{
		PlatformLink pLink=pcHelper.CurrentPlatform;
		
		if(!pLink)
			return;
		
		ResetDragon(pLink,pLink.startIndex,ValidDatas.instance.dragonNearDistance);
	}
	
	public void ResetDragon(PlatformLink pLink,int index,float backDistance=0)
	{
		currentPlatform=pLink;
		
		currentIndex=Mathf.Clamp(index,0,pLink.walkGuidarPoints.Count-1);
		
		subDistance=currentIndex*pLink.pointStep;
		
		speedOff=0;
		
		enableDragon=true;
		
		// Walking back by the distance lands on earlier links when needed.
		speed=-backDistance;
		
		FectchNext();
		
		// No track that far back: no chase.
		enableDragon=currentPlatform;
	}
	
	public void speedUp()
	{
		speedOff+=speedUpValue;
	}
	
	public void resetSpeed()
	{
		speedOff=-fallBackValue;
	}
	
	void FixedUpdate()
	{
		if(!startAI||!enableDragon||paused||!currentPlatform||!GameManager.instance.isGameActive())
			return;
		
		speed=pcHelper.maxForwardSpeed+speedOff;
		
		FectchNext();
		
		// Fallen back out of sight: the chase is over until the next reset.
		if(speedOff<0&&Vector3.Distance(transform.position,pcHelper.transform.position)>leaveDistance)
			enableDragon=false;
	}
}
