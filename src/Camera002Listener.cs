/*
 * Blends this camera between named sibling points under its parent and its own starting local
 * pose. Lerp jumps to the named point and eases back to the start, while DropLerp eases from the
 * current pose to the point. needWait blocks a new transition until the current one ends. Field of
 * view follows values looked up in CharacterConfig by name.
 */
using UnityEngine;
using System.Collections;

public class Camera002Listener : MonoBehaviour
{		
	protected Vector3 startLocalPosition;
	
	protected Quaternion startLocalRotation;
	
	protected bool needWait;
	
	public bool NeedWait{get{return needWait;}}
	
	public static Camera002Listener instance;
	
	void Awake ()
	{
		instance=this;
	}
	
	// Use this for initialization
	protected void Start ()
	{
		startLocalPosition=transform.localPosition;
		
		startLocalRotation=transform.localRotation;
	}
	
	public void Lerp(float transitionTime,string pointName)
	{
		// Ignored while another transition is running.
		if(needWait)
			return;
			
		needWait=true;
		
		StartCoroutine(LerpProc(transitionTime,pointName));
	
	}
	
	protected IEnumerator LerpProc(float transitionTime,string pointName)
	{
		Transform cameraPoint=transform.parent.Find(pointName);
		
		transform.localPosition=cameraPoint.localPosition;
		
		transform.localRotation=cameraPoint.localRotation;
		
		float currentTime=0;
		
		// Field of view moves from the named point's value to this camera's own.
		float targetFieldOfView=CharacterConfig.instance.getFieldOfView(name);
			
		float currentFieldOfView=CharacterConfig.instance.getFieldOfView(pointName);
		
		while(currentTime<transitionTime)
		{	
			// Each step slerps from the current pose with t = elapsed/total, so the pose closes in
			// faster than linear; at half time it covers half of what remains.
			transform.localPosition=Vector3.Slerp(transform.localPosition,startLocalPosition,currentTime/transitionTime);
			
			transform.localRotation=Quaternion.Slerp(transform.localRotation,startLocalRotation,currentTime/transitionTime);
			
			Camera.main.fieldOfView=Mathf.Lerp(currentFieldOfView,targetFieldOfView,currentTime/transitionTime);
			
			// Time advances by fixedDeltaTime per yielded frame, so the duration is counted in
			// those steps: 0.5 s at 0.02 takes 25 frames.
			currentTime+=Time.fixedDeltaTime;
			
			yield return 0;
		}
		
		needWait=false;
	}

	public void DropLerp(float transitionTime,string pointName)
	{
		if(needWait)
			return;
			
		needWait=true;
		
		StartCoroutine(DropLerpProc(transitionTime,pointName));
	
	}
	
	IEnumerator DropLerpProc(float transitionTime,string pointName)
	{
		Transform cameraPoint=transform.parent.Find(pointName);
		
		float currentTime=0;
		
		// This is the reverse of LerpProc: field of view moves from this camera's value to the
		// named point's.
		float targetFieldOfView=CharacterConfig.instance.getFieldOfView(pointName);
			
		float currentFieldOfView=CharacterConfig.instance.getFieldOfView(name);
		
		while(currentTime<transitionTime)
		{	
			transform.localPosition=Vector3.Slerp(transform.localPosition,cameraPoint.localPosition,currentTime/transitionTime);
			
			transform.localRotation=Quaternion.Slerp(transform.localRotation,cameraPoint.localRotation,currentTime/transitionTime);
			
			Camera.main.fieldOfView=Mathf.Lerp(currentFieldOfView,targetFieldOfView,currentTime/transitionTime);
			
			currentTime+=Time.fixedDeltaTime;
			
			yield return 0;
		}
	
		needWait=false;
	}
}
