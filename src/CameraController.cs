using UnityEngine;
using System.Collections;

/// <summary>
/// Carries the camera rig after the player once the run starts; with lockHeight it keeps to the
/// ground under the player instead of rising with a jump. Shakes add a short sway.
/// </summary>
public class CameraController : MonoBehaviour
{
	public static CameraController instance;
	
	public float followKey=0.3f;
	
	public float shakeRange=0.3f;
	
	public float shakeTime=0.4f;
	
	[HideInInspector]
	public bool lockHeight=true;
	
	private bool cameraStart;
	
	private Vector3 followPosition;
	
	private Vector3 shakeOffset;
	
	public bool isCameraStart
	{
		get{return cameraStart;}
	}
	
	private PlayerControllerHelper pcHelper
	{
		get{return PlayerControllerHelper.instance;}
	}
	
	void Awake()
	{
		instance=this;
	}
	
	public void startGame()
	{
		cameraStart=true;
		followPosition=transform.position;
		if(AnimationCameraListener.instance)
			AnimationCameraListener.instance.startCamera();
	}
	
	void LateUpdate()
	{
		if(!cameraStart||!pcHelper)
			return;
		followPosition=Vector3.Lerp(followPosition,targetPosition,followKey);
		transform.position=followPosition+shakeOffset;
		transform.rotation=Quaternion.Lerp(transform.rotation,pcHelper.transform.rotation,followKey);
	}
	
	Vector3 targetPosition
	{
		get
		{
			Transform player=pcHelper.transform;
			return lockHeight?player.position-player.up*pcHelper.jpHeight:player.position;
		}
	}
	
	/// <summary>
	/// Called every frame of a relive walk-back: the rig sits on the player at once and follows again.
	/// </summary>
	public void NervousFocus()
	{
		enabled=true;
		followPosition=targetPosition;
		transform.position=followPosition;
		transform.rotation=pcHelper.transform.rotation;
	}
	
	public void shakeHorizontal()
	{
		StartCoroutine(shake(false));
	}
	
	public void shakeDepth()
	{
		StartCoroutine(shake(true));
	}
	
	/// <summary>
	/// Sways sideways or along the view, two swings fading out over shakeTime.
	/// </summary>
	IEnumerator shake(bool depth)
	{
		float preTime=0;
		while(preTime<shakeTime)
		{
			float key=preTime/shakeTime;
			shakeOffset=(depth?transform.forward:transform.right)*Mathf.Sin(key*Mathf.PI*4)*shakeRange*(1-key);
			preTime+=Time.fixedDeltaTime;
			yield return null;
		}
		shakeOffset=Vector3.zero;
	}
}
