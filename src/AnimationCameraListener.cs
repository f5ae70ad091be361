/*
 * Moves this camera rig from a reference point on the animated root toward a target child named
 * CAMERA001 on the player while the root animation plays. Start records the rig's position and
 * angle offsets from cameraPoint and subscribes to the GameManager pause event. startCamera
 * launches a coroutine that first waits until the target lies ahead along world forward. It then
 * blends position, rotation and field of view by the clip's remaining progress, and holds still
 * while paused.
 */
using UnityEngine;
using System.Collections;

public class AnimationCameraListener : MonoBehaviour
{
	public Transform cameraPoint;
	
	private Vector3 offVec;
	
	private Vector3 offAngles;
	
	public static AnimationCameraListener instance;
	
	private Animation rootAnim;
	
	private CharacterConfig cConfig;
	
	private bool paused;
	
	private float breakTime;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{			
		rootAnim = transform.root.animation;
		
		// These offsets keep the rig's starting displacement from cameraPoint, and they are added
		// back on every frame of the blend.
		offVec = transform.position - cameraPoint.position;
		
		offAngles = transform.eulerAngles - cameraPoint.eulerAngles;
		
		cConfig=CharacterConfig.instance;
		
		GameManager.instance.onPauseGame+=OnGamePause;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnDestroy()
	{
		GameManager.instance.onPauseGame-=OnGamePause;
	}
	
	public void OnGamePause(bool pause)
	{
		paused = pause;
	}
	
	public void startCamera()
	{
		StartCoroutine(animCameraFollow());
	}

	IEnumerator animCameraFollow()
	{
		Transform playerTransform = PlayerController.instance.transform;
		
		float duration=rootAnim.clip.length;
		
		Transform cameraDropTarget = playerTransform.Find("CAMERA001");
		
		Vector3 dotVec = cameraDropTarget.position - cameraPoint.position;
		
		dotVec.y = 0;
		
		// A negative dot product means the target is behind cameraPoint along world forward, so
		// the coroutine yields until that changes.
		while (Vector3.Dot(dotVec,Vector3.forward)<0)
		{
			dotVec = cameraDropTarget.position - cameraPoint.position;
			
			yield return 0;
		}

		
		float preAnimTime = rootAnim[rootAnim.clip.name].time;
		
		while (rootAnim.isPlaying) 
		{
			while (paused) 
			{
				yield return 0;
			}
				
			// Progress is measured from the clip time at which following began, so it runs from 0
			// to 1 over the rest of the clip; e.g. duration 4, start time 1 and current time 2.5
			// give 1.5 / 3 = 0.5.
			float lerpValue = (rootAnim[rootAnim.clip.name].time - preAnimTime) / (duration - preAnimTime);
			
			Camera.main.fieldOfView=Mathf.Lerp(Camera.main.fieldOfView,cConfig.cpConfigs[0].fieldOfView,lerpValue);
			
			// The lift is scaled by progress, so it is zero at cameraPoint and reaches full
			// strength at the drop target.
			transform.position =Vector3.Lerp(cameraPoint.position,cameraDropTarget.position,lerpValue)+offVec+ValidDatas.instance.cameraPositionLift*lerpValue;
			
			transform.eulerAngles =Quaternion.Lerp(cameraPoint.rotation,cameraDropTarget.rotation,lerpValue).eulerAngles+offAngles+ValidDatas.instance.cameraAngleLift*lerpValue;
			
			yield return 0;
		}
	}
	
	[ContextMenu("计算摄像机落脚点")]
	public void CreateCameraDropPoint()
	{
		// Creates a child named CameraPoint whose world position and angles are taken from values
		// MonoRecordListener has recorded for that object.
		GameObject dropPoint=new GameObject("CameraPoint");
	
		MonoRecordListener mListener=MonoRecordListener.getMyListener();
					
		dropPoint.transform.position=mListener.getVector(dropPoint,"worldPoint");
		dropPoint.transform.eulerAngles=mListener.getVector(dropPoint,"worldAngles");
		dropPoint.transform.parent=transform;
	}
}
