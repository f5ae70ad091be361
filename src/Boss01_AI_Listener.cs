/*
 * Drives a boss that runs along platform guide points. BossListener calls bindPlatform, which
 * places it, subscribes to pause and starts lateStartAI. lateStartAI spawns one minion per
 * npcPoint, waits for the player to come within standardDistance, runs the intro camera and menus,
 * then starts attack01Proc. attack01Proc repeats the attack BossLevel times, moves an enemy into a
 * free lane, slides the boss to the mirror of the player's lane and restarts itself. BreakAttack
 * knocks out one minion; once none remain, FixedUpdate turns the boss around and exits boss mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Boss01_AI_Listener : AITemplate
{
	public GameObject[] samplerEnemies;
	public GameObject[] Enemies;
	public Transform[] npcPoints;
	public AnimationClip runClip;
	public AnimationClip underAtkClip;
	public AnimationClip attack01Clip;
	public AnimationClip AttackToMove;
	public Transform targetTransform;
	
	public Animation thisAnimation;
	
	public static Boss01_AI_Listener instance;
	
	public ATT01_AI_Listener aalListener;
	
	private bool startAI;
	
	public bool isAIStarted{get{return startAI;}}
	
	private List<Transform> npcList=new List<Transform>();
	
	public float standardDistance=5;
	
	public float fixSpeed=0.6f;
	
	public float escapeSpeed=0.6f;
	
	public float fixedValue=0.15f;
	
	public float attackDelay=2;
	
	public float closeNearTime=1;
	
	public float NearStayTime=2;
	
	public float pullAwayTime=1;
	
	public float FarStayTime=2;
	
	private float towardsFixAngle=180;
	public float enemySlotWait=0.5f;
	
	public float bossSlotWait=0.5f;
	
	public float towardsFixSpeed=10;
	
	public float middleRegressionValue=0.1f;
	
	public float waitReduce=0.3f;
	
	public float targetFV=50;
	
	/// <summary>
	/// Picks a random minion, fires its collision event and removes it from the list. Unless the
	/// hit clip is already playing, it plays underAtkClip with attackBreak set, which holds
	/// attack01Proc, and then returns to the run clip.
	/// </summary>
	private IEnumerator BreakAttack()
	{
		// Does nothing before the intro has started the AI or once every minion has been removed.
		if((npcList.Count)==0||!startAI)
			yield break;
		
		int flyOutId=Random.Range(0,npcList.Count);
		
		EnemyCollisionEvent ecEvent=npcList[flyOutId].GetComponentInChildren<EnemyCollisionEvent>();
		
		ecEvent.TriggerEvent();
		
		npcList.RemoveAt(flyOutId);
		
		if(thisAnimation.clip!=underAtkClip)
		{
			thisAnimation.clip=underAtkClip;
			
			thisAnimation.Play();
			
			attackBreak=true;
			
			CameraController.instance.shakeDepth();
			
			float breakTime=0;
			
			while(thisAnimation.isPlaying)
			{
				breakTime=thisAnimation[thisAnimation.clip.name].time;
				
				while(paused)
				{
					thisAnimation.Stop();
					
					yield return 0;
				}
				
				// Pausing stops the clip, so after a pause it is restarted from the saved
				// breakTime instead of from the beginning.
				if(!thisAnimation.isPlaying)
				{
					thisAnimation[thisAnimation.clip.name].time=breakTime;
					
					thisAnimation.Play();
				}
				
				yield return 0;
			}
			
			thisAnimation.clip=runClip;
			
			thisAnimation.Play();
			
			attackBreak=false;
		}
	}

	void Awake()
	{
		instance=this;
	}
	
	
	// Use this for initialization
	void Start ()
	{		
		initSpeed = speed;
		
		thisAnimation.clip=runClip;
		
		thisAnimation.Play();
	}
	
	public void bindPlatform(PlatformLink pLink,int guidarId)
	{
		// Keeps the starting index inside walkGuidarPoints; e.g. an index of 9 on 5 points becomes
		// 4.
		guidarId=Mathf.Clamp(guidarId,0,pLink.walkGuidarPoints.Count-1);
		
		currentIndex=guidarId;
		
		currentPlatform=pLink;
		
		offHeight=0;
		
		subDistance=currentIndex*currentPlatform.pointStep;
		
		// Time to reach jumpHeight under gravity is sqrt(2h/g); e.g. h 2 and g 10 give about 0.63
		// s, and startSpeed g·t is about 6.3.
		maxHeightTime=Mathf.Sqrt(2 * jumpHeight / gravity);
		
		startSpeed=gravity*maxHeightTime;
		
		SetHorizontal(0);
		
		FectchNext();	
		
		// Adds towardsFixAngle, which is 180 at this point, to the yaw after FectchNext;
		// FixedUpdate repeats this every step.
		transform.eulerAngles+=new Vector3(0,towardsFixAngle,0);	
		
		GameManager.instance.onPauseGame+=OnGamePause;
		
		StartCoroutine(lateStartAI());
	}
	
	private IEnumerator lateStartAI()
	{
		int npcIndex=0;
		
		while(npcIndex<npcPoints.Length)
		{			
			int spId=Random.Range(0,samplerEnemies.Length);
			
			Vector3 sp_Point=npcPoints[npcIndex].position;
			
			// Each minion looks along its spawn point's up axis, with the point's forward as its
			// up.
			Quaternion sp_Rot=Quaternion.LookRotation(npcPoints[npcIndex].up,npcPoints[npcIndex].forward);
			
			GameObject NPCObject=Instantiate(samplerEnemies[spId],sp_Point,sp_Rot) as GameObject;
			
			NPCObject.transform.parent=npcPoints[npcIndex];
			
			npcList.Add(NPCObject.transform);
			
			npcIndex++;
			
			yield return null;
		}	
		
		// Waits until pcHelper is set, since the distance check below reads its position.
		while(!pcHelper)
			yield return null;
		
		float distance=Vector3.Distance(pcHelper.transform.position,transform.position);
		
		while(distance>standardDistance)
		{			
			distance=Vector3.Distance(pcHelper.transform.position,transform.position);
			
			yield return null;
		}
		
		// Once the player is close, the boss battle is flagged and the camera focuses on
		// targetTransform over closeNearTime. It holds for NearStayTime and pulls back over
		// pullAwayTime. Only then is startAI set, which lets FixedUpdate and BreakAttack act.
		BossModeExit.bossBattle=true;
		
		pcHelper.FixSpeed();
		
		PlayerPowerUpListener.instance.stopPowerUp(PowerUpTypes.None);
		
		GameManager.instance.EndGame();
		
		MenuLoader.getMyMenuLoader().loadMenuByResolutionAndName("BossTip");
		
		Camera004Listener.instance_004.focusTargetPoint(closeNearTime,targetTransform,targetFV);
		
		yield return new WaitForSeconds(NearStayTime);
		
		Camera004Listener.instance_004.exitSpeedUpCamera(pullAwayTime);
		
		GameManager.instance.gameRelive(false);
		
		MenuLoader.getMyMenuLoader().loadMenuByResolutionAndName("BattleProp");
		
		startAI=true;
		
		// The wait shrinks by waitReduce for each boss level above one; e.g. FarStayTime 2,
		// waitReduce 0.3 and level 3 give 2 × 0.7² = 0.98 s.
		float finalWait=FarStayTime*Mathf.Pow(1-waitReduce,DataManager.instance.BossLevel-1);
		
		yield return new WaitForSeconds(finalWait);
		
		StartCoroutine(attack01Proc());
	}
	
	void FixedUpdate ()
	{
		if (!startAI || paused)
			return;
		
		// If the platform the boss is bound to no longer exists, the boss destroys itself.
		if (!currentPlatform) 
		{
			Destroy (gameObject);
			return;
		}
		float distance=Vector3.Distance(pcHelper.transform.position,transform.position);
		
		// Slows to fixSpeed while the player is within standardDistance and otherwise returns to
		// initSpeed. Once the turn-around has begun (angle below 180), escapeSpeed is used
		// instead. Each step covers fixedValue of the gap, so 0.15 closes 15 percent of it.
		float targetSpeed=(distance<standardDistance)?fixSpeed:initSpeed;
		
		targetSpeed=(towardsFixAngle==180)?targetSpeed:escapeSpeed;
		
		speed=Mathf.Lerp(speed,targetSpeed,fixedValue);	
		
		FectchNext();	
		
		transform.eulerAngles+=new Vector3(0,towardsFixAngle,0);	
		
		// With no minions left, the boss exits boss mode and stops its attack coroutines.
		// towardsFixAngle then drops by towardsFixSpeed each step (180 to 0 in 18 steps at 10), so
		// the boss turns gradually. horizontalMove eases toward the centre as realMRV grows by
		// middleRegressionValue until it reaches 1.
		if((npcList.Count)==0)
		{
			BossListener.instance.exitBossMode();
			
			if(towardsFixAngle>0)
			{
				StopAllCoroutines();
				
				if(thisAnimation.clip!=runClip)
				{
					thisAnimation.clip=runClip;
			
					thisAnimation.Play();
				}
				
				towardsFixAngle-=towardsFixSpeed;
			}
			else
				towardsFixAngle=0;
			
			if(realMRV<1.0f)
			{
				realMRV+=middleRegressionValue;
			
				horizontalMove=Mathf.Lerp(horizontalMove,0,realMRV);
			}
		}
	}
	
	/// <summary>
	/// initSpeed is the speed captured in Start, realMRV is the growing blend factor toward the
	/// centre lane, and attackBreak is true while BreakAttack's hit clip plays.
	/// </summary>
	private float initSpeed;
	private float realMRV;
	private bool attackBreak;
	
	private IEnumerator attack01Proc()
	{
		// The number of attacks in each cycle equals the boss level.
		int attTriggerTime=DataManager.instance.BossLevel;
		
		while(attTriggerTime>0)
		{
			if(!attackBreak)
			{
				thisAnimation.clip=attack01Clip;
				
				thisAnimation.Play();
			}
			
			float breakTime=0;
			
			// The loop also ends early if BreakAttack swaps the clip away from attack01Clip.
			while(thisAnimation.isPlaying&&thisAnimation.clip==attack01Clip)
			{
				breakTime=thisAnimation[thisAnimation.clip.name].time;
				
				while(paused)
				{
					thisAnimation.Stop();
					
					yield return 0;
				}
				
				if(!thisAnimation.isPlaying)
				{
					thisAnimation[thisAnimation.clip.name].time=breakTime;
					
					thisAnimation.Play();
				}
				
				yield return 0;
			}
			
			while(paused)
				yield return 0;
			
			if(!attackBreak)
			{
			AudioManager.instance.playSoundEffect(SoundEffects.BOSSATT_EFFECT,false);
			
			CameraController.instance.shakeDepth();
			
			ATT01_AI_Listener theAAIListener=Instantiate(aalListener) as ATT01_AI_Listener;
			
			theAAIListener.StartAI(currentPlatform,walkingIndex,horizontalMove);
			
			thisAnimation.clip=AttackToMove;
			
			thisAnimation.Play();
			
			while(thisAnimation.isPlaying&&thisAnimation.clip==AttackToMove)
			{

				breakTime=thisAnimation[thisAnimation.clip.name].time;
			
				while(paused)
				{
					thisAnimation.Stop();
					
					yield return 0;
				}
				
				if(!thisAnimation.isPlaying)
				{
					thisAnimation[thisAnimation.clip.name].time=breakTime;
					
					thisAnimation.Play();
				}
				
				yield return 0;
			}
			
			while (paused) {
				yield return 0;
			}
			
			if(!attackBreak)
			{
				thisAnimation.clip=runClip;
				
				thisAnimation.Play();
			}
			}
			
			// Waits for any hit animation to finish before the attack is counted.
			while(attackBreak)
				yield return 0;
			
			attTriggerTime--;
			
			yield return 0;
		}
		
		// The lanes are 0 and ±MaxRange, and the boss's current lane is left out; e.g. at
		// horizontalMove 0 the enemy goes to +MaxRange or -MaxRange.
		List<float> slotList=new List<float>();
		
		if(horizontalMove!=0)
			slotList.Add(0);
		
		if(horizontalMove!=pcHelper.MaxRange)
			slotList.Add(pcHelper.MaxRange);
		
		if(horizontalMove!=-pcHelper.MaxRange)
			slotList.Add(-pcHelper.MaxRange);
		
		int slotIndex=Random.Range(0,slotList.Count);
		
		Vector3 refferencePoint=currentPlatform.walkGuidarPoints[walkingIndex].position+
			currentPlatform.walkGuidarPoints[walkingIndex].right*slotList[slotIndex];
		
		Quaternion refferenceRotation=Quaternion.LookRotation(currentPlatform.walkGuidarPoints[walkingIndex].up,
			currentPlatform.walkGuidarPoints[walkingIndex].forward);
		
		int enemyId=Random.Range(0,Enemies.Length);
		
		GameObject enemyObject=Instantiate(Enemies[enemyId],refferencePoint,refferenceRotation) as GameObject;
		
		enemyObject.transform.parent=currentPlatform.transform;				
		
		yield return new WaitForSeconds(enemySlotWait);
		
		while(paused)
			yield return 0;
			
		float preTime=0;
		
		// The boss slides to the mirror of the player's horizontal position over bossSlotWait, and
		// the assignment after the loop lands it exactly there.
		float targetHorMove=-pcHelper.HorMove;
		
		while(preTime<bossSlotWait)
		{
			while(paused)
				yield return 0;
			
			float lerpValue=preTime/bossSlotWait;
			
			horizontalMove=Mathf.Lerp(horizontalMove,targetHorMove,lerpValue);
			
			// Time advances by fixedDeltaTime per yielded frame, so bossSlotWait 0.5 at 0.02 takes
			// 25 frames.
			preTime+=Time.fixedDeltaTime;
			
			yield return 0;
		}
		
		horizontalMove=targetHorMove;
		
		// Restarts the attack cycle, which repeats until FixedUpdate calls StopAllCoroutines.
		StartCoroutine(attack01Proc());
	}
}
