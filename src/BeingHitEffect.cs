/*
 * Spawns a copy of an effect prefab at a target's position and rotation, and a coroutine on this
 * object destroys the copy effectTime seconds later.
 */
using UnityEngine;
using System.Collections;

public class BeingHitEffect : MonoBehaviour
{
	public float effectTime=1;
	
	public static BeingHitEffect instance;
	
	void Awake()
	{
		instance=this;
	}
	
	public void PlayEffectObject(GameObject effect,Transform target)
	{
		GameObject effectObject=Instantiate(effect,target.position,target.rotation) as GameObject;
		
		StartCoroutine(lateDestroy(effectObject));
	}
	
	IEnumerator lateDestroy(GameObject effectObject)
	{
		yield return new WaitForSeconds(effectTime);
		
		Destroy(effectObject);
	}
}
