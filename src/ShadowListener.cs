/*
 * Places a shadow under the player each frame. It raycasts from the collider centre along the
 * player's down direction against the Protect layer and sets its position and rotation from the
 * hit. It then shrinks the scale as the player rises. The renderer stays hidden until Start has
 * captured the base height and scale, and whenever the ray hits nothing.
 */
using UnityEngine;
using System.Collections;

public class ShadowListener : MonoBehaviour
{
	public static ShadowListener instance;
	
	private float baseHeight;
	
	private Vector3 baseScale=Vector3.zero;//画布基础尺寸
	
	private PlayerControllerHelper pcHelper
	{
		get{return PlayerControllerHelper.instance;}
	}
	
	// Use this for initialization
	void Awake()
	{
		instance=this;
	}
	
	IEnumerator Start ()
	{
		while(pcHelper==null)
		{
			yield return null;
		}
		
		// Vertical gap between the player's pivot and collider centre at start; at this gap the
		// shadow is drawn at full size.
		baseHeight=Mathf.Abs((pcHelper.collider.bounds.center-pcHelper.transform.position).y);
		
		baseScale=transform.localScale;
	}
	
	RaycastHit hit;
	// Update is called once per frame
	void Update ()
	{
		if(pcHelper==null)
		{
			renderer.enabled=false;
			
			return;
		}
		
		// Zero until Start has stored the real scale, so nothing is drawn before then.
		if(baseScale==Vector3.zero)
		{
			renderer.enabled=false;
			return;
		}
		
		Ray tmpRay=new Ray(pcHelper.collider.bounds.center,-pcHelper.transform.up);
		
		if(!Physics.Raycast(tmpRay,out hit,Mathf.Infinity,1<<LayerMask.NameToLayer("Protect")))
		{
			renderer.enabled=false;
			return;
		}
		
		renderer.enabled=true;
		
		transform.position=hit.point;
		
		// Only when not jumping is the shadow lifted by moveOffHeight.
		if(pcHelper.IsJumping==false)
			transform.position+=Vector3.up*pcHelper.moveOffHeight;//在移动状态下调整偏移高度
		
		transform.rotation=Quaternion.LookRotation(hit.normal);
		
		float currentHeight=Mathf.Abs((pcHelper.collider.bounds.center-transform.position).y);
		
		// With baseHeight 1 and a current gap of 2 the scale halves; being closer than baseHeight
		// clamps to full size, and a zero gap gives infinity, which also clamps to 1.
		float per=baseHeight/currentHeight;
		
		per=Mathf.Clamp(per,0,1);
		
		transform.localScale=baseScale*per;
	}
}
