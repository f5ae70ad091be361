/*
 * Handles blade collisions with the boss's hit area. It messages the boss to run BreakAttack,
 * shows breakAttackEffect at the blade once the AI has started, and then removes that blade.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossColliderListener : EnemyCollisionEvent
{
	public GameObject breakAttackEffect;
	
	// Use this for initialization
	private void Start ()
	{
		bCollideEvent+=BreakAttackEvent;
	}
	
	public void BreakAttackEvent(int i,List<BLADE_LISTENER> bList)
	{
		Boss01_AI_Listener.instance.SendMessage("BreakAttack",SendMessageOptions.DontRequireReceiver);
		
		if(breakAttackEffect&&Boss01_AI_Listener.instance.isAIStarted)
			BeingHitEffect.instance.PlayEffectObject(breakAttackEffect,bList[i].transform);
		
		bList[i].RemoveObject();
	}
	
	private void OnTriggerEnter(Collider other)
	{     
	}
}
