/*
 * Follows the player's sideways movement and runs scripted camera transitions. Update offsets
 * balanceLocalPosition by RealHorMove × horMoveKey. EnterSpeedUp, focusTargetPoint and
 * exitSpeedUpCamera each disable Update, stop any running transition and start their own. Speed-up
 * entry blends toward Camera002Listener's pose, and exit returns to this camera's start pose. Both
 * speed-up transitions re-enable Update when done.
 */
using UnityEngine;
using System.Collections;

public class Camera004Listener : Camera002Listener
{
	public static Camera004Listener instance_004;
	
	private PlayerControllerHelper pcHelper{get{return PlayerControllerHelper.instance;}}
	
	private Vector3 balanceLocalPosition;
	
	private float preFieldOfView;
	
	[Range(0,1)]
	public float horMoveKey = 0.3f;

	void Awake ()
	{
		instance_004=this;
	}
	
	new protected void Start ()
	{
		// Skips setup once startLocalPosition holds a nonzero value, so the starting pose is
		// captured only the first time.
		if(startLocalPosition!=Vector3.zero)
			return;
			
		base.Start();
		
		balanceLocalPosition=startLocalPosition;
		
		preFieldOfView=CharacterConfig.instance.getFieldOfView(name);
	}
	
	void Update ()
	{
		// Skips when there is no player helper or the root's x scale is zero.
		if(!pcHelper || transform.root.localScale.x == 0)
			return;
		
		Vector3 targetLocalPos=balanceLocalPosition;
		
		// For example, balance x 0, RealHorMove 2 and horMoveKey 0.3 give a local x of -0.6.
		targetLocalPos.x-=pcHelper.RealHorMove*horMoveKey;
		
		transform.localPosition=targetLocalPos;
	}

	public void EnterSpeedUp(float duration)
	{
		enabled=false;
		
		StopAllCoroutines();
		
		StartCoroutine(speedUpEnter_Camera(duration));	
	}
	
	private IEnumerator speedUpEnter_Camera(float duration)
	{
		// The target pose and field of view are read once, when the transition starts.
		Vector3 targetLocalPosition=Camera002Listener.instance.transform.localPosition;
			
		Quaternion targetLocalRotation=Camera002Listener.instance.transform.localRotation;
			
		float targetFieldOfView=CharacterConfig.instance.getFieldOfView(Camera002Listener.instance.name);
	
		float preTime=0;
		
		while(preTime<duration)
		{	
			float lerpValue=preTime/duration;
			
			Vector3 fixedTL_Position=targetLocalPosition;

			// The sideways offset is reapplied each step, so the camera keeps tracking the player
			// during the blend.
			fixedTL_Position.x-=pcHelper.RealHorMove*horMoveKey;
		
			transform.localPosition=Vector3.Slerp(transform.localPosition,fixedTL_Position,lerpValue);
			
			transform.localRotation=Quaternion.Slerp(transform.localRotation,targetLocalRotation,lerpValue);
			
			Camera.main.fieldOfView=Mathf.Lerp(Camera.main.fieldOfView,targetFieldOfView,lerpValue);
			
			preTime+=Time.fixedDeltaTime;
			
			yield return 0;
		}
		
		// The balance point becomes the target pose without the offset, so Update resumes tracking
		// from the speed-up pose.
		balanceLocalPosition=targetLocalPosition;
		
		enabled=true;
	}
	
	public void focusTargetPoint(float duration,Transform targetTransform,float targetFieldOfView)
	{
		enabled=false;
		
		StopAllCoroutines();
		
		StartCoroutine(forcusOnTarget(duration,targetTransform,targetFieldOfView));
	}
	
	/// <summary>
	/// Blends in world space toward the target. Update stays disabled afterwards until another
	/// transition re-enables it.
	/// </summary>
	private IEnumerator forcusOnTarget(float duration,Transform targetTransform,float targetFieldOfView)
	{
		Vector3 targetPosition=targetTransform.position;
			
		Quaternion targetRotation=targetTransform.rotation;
			
		float preTime=0;
		
		while(preTime<duration)
		{	
			float lerpValue=preTime/duration;
			
			transform.position=Vector3.Slerp(transform.position,targetPosition,lerpValue);
			
			transform.rotation=Quaternion.Slerp(transform.rotation,targetRotation,lerpValue);
			
			Camera.main.fieldOfView=Mathf.Lerp(Camera.main.fieldOfView,targetFieldOfView,lerpValue);
			
			preTime+=Time.fixedDeltaTime;
			
			yield return 0;
		}
		
		balanceLocalPosition=transform.localPosition;
	}

	public void exitSpeedUpCamera(float duration)
	{
		enabled=false;
		
		StopAllCoroutines();
		
		StartCoroutine(speedUpExit_Camera(duration));		
	}
	
	private IEnumerator speedUpExit_Camera(float duration)
	{		
		float preTime=0;
		
		while(preTime<duration)
		{	
			// If the player bounces, the camera snaps at once to the start pose and field of view
			// and resumes Update.
			if(pcHelper.bounce)
			{
				transform.localPosition=startLocalPosition;
				
				transform.localRotation=startLocalRotation;
				
				Camera.main.fieldOfView=preFieldOfView;
				
				balanceLocalPosition=startLocalPosition;
			
				enabled=true;
				
				yield break;
			}
			
			float lerpValue=preTime/duration;
			
			Vector3 fixedTL_Position=startLocalPosition;
			
			fixedTL_Position.x-=pcHelper.RealHorMove*horMoveKey;
			
			transform.localPosition=Vector3.Slerp(transform.localPosition,fixedTL_Position,lerpValue);
			
			transform.localRotation=Quaternion.Slerp(transform.localRotation,startLocalRotation,lerpValue);
			
			Camera.main.fieldOfView=Mathf.Lerp(Camera.main.fieldOfView,preFieldOfView,lerpValue);
			
			preTime+=Time.fixedDeltaTime;
			
			yield return 0;
		}
		
		balanceLocalPosition=startLocalPosition;
		
		enabled=true;
	}
}
