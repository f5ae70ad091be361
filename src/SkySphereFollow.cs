/*
 * Makes the sky sphere trail the camera. Once the player exists and the camera has started, it
 * creates a helper object at the sky's position and parents it to the main camera. Each fixed step
 * the sky eases toward that helper, so it keeps its offset to the camera but lags behind. Pausing
 * the game disables it.
 */
using UnityEngine;

public class SkySphereFollow : MonoBehaviour
{
	Transform cameraPointTransform;
	Transform skyTransform;
	
	
	public static SkySphereFollow instance;
	
	private float key=1;
	
	// Use this for initialization
	void Awake()
	{
		instance=this;
	}
	
	void Start ()
	{
		// Doubles the follow factor on iPhone.
		key=Application.platform==RuntimePlatform.IPhonePlayer?2:1;
		
		GameManager.instance.onPauseGame+=OnGamePause;
		
		// Plays the default animation clip at 0.05 of its normal speed.
		animation[animation.clip.name].speed=0.05f;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		if(PlayerController.instance==null)
			return;
		if(!CameraController.instance.isCameraStart)
			return;
		
		if(skyTransform==null)
		{
			GameObject tmpObj=new GameObject("SkyObject");
			
			tmpObj.transform.position=transform.position;
			
			tmpObj.transform.parent=Camera.main.transform;
			
			skyTransform=tmpObj.transform;
		}
		
		// Moves 15% of the remaining gap per fixed step, or 30% on iPhone.
		transform.position=Vector3.Lerp(transform.position,skyTransform.position,.15f*key);
	}
	
	void OnGamePause(bool pause)
	{
		enabled=!pause;
	}
}
