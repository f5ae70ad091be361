using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A thrown blade: flies along its forward until it hits an enemy or its life runs out.
/// </summary>
public class BLADE_LISTENER : MonoBehaviour
{
	public static List<BLADE_LISTENER> bladeList=new List<BLADE_LISTENER>();
	
	public float speed=1;
	
	public float lifeTime=2;
	
	void Awake()
	{
		bladeList.Add(this);
	}
	
	// Thrown from the player, along the run.
	void Start()
	{
		PlayerControllerHelper pcHelper=PlayerControllerHelper.instance;
		
		if(!pcHelper)
			return;
		
		transform.position=pcHelper.collider.bounds.center;
		
		transform.rotation=pcHelper.transform.rotation;
	}
	
	void FixedUpdate()
	{
		transform.position+=transform.forward*speed;
		
		lifeTime-=Time.fixedDeltaTime;
		
		if(lifeTime<=0)
			RemoveObject();
	}
	
	public void RemoveObject()
	{
		bladeList.Remove(this);
		
		Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		bladeList.Remove(this);
	}
}
