using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Raises bCollideEvent for each blade touching this enemy's collider; TriggerEvent knocks the enemy away.
/// </summary>
public class EnemyCollisionEvent : MonoBehaviour
{
	public delegate void BladeCollideEvent(int i,List<BLADE_LISTENER> bList);
	
	public event BladeCollideEvent bCollideEvent;
	
	public GameObject hitEffect;
	
	public Vector3 flyOutDirection=new Vector3(0,1,-1);
	
	public float flySpeed=0.5f;
	
	public float flyTime=1;
	
	void FixedUpdate()
	{
		if(bCollideEvent==null)
			return;
		
		List<BLADE_LISTENER> bList=BLADE_LISTENER.bladeList;
		
		// Backwards, since a handler may remove the blade from the list.
		for(int i=bList.Count-1;i>=0;i--)
		{
			if(i<bList.Count&&collider.bounds.Intersects(bList[i].collider.bounds))
				bCollideEvent(i,bList);
		}
	}
	
	public void TriggerEvent()
	{
		DataManager.instance.KillCount++;
		
		if(hitEffect)
			BeingHitEffect.instance.PlayEffectObject(hitEffect,transform);
		
		Vector3 direction=transform.TransformDirection(flyOutDirection.normalized);
		
		transform.parent=null;
		
		StartCoroutine(flyOut(direction));
	}
	
	IEnumerator flyOut(Vector3 direction)
	{
		float preTime=0;
		
		while(preTime<flyTime)
		{
			transform.position+=direction*flySpeed;
			
			preTime+=Time.fixedDeltaTime;
			
			yield return null;
		}
		
		Destroy(gameObject);
	}
}
