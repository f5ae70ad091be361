/*
 * Keeps the camera's pitch relative to sonPoint at the angle it had at start. Each frame it
 * measures the angle between its forward and sonPoint's horizontal forward, then rotates about
 * sonPoint by the difference from baseAngle.
 */
using UnityEngine;

public class Camera001Listener : Camera002Listener
{
	private Transform sonPoint;
	
	private float baseAngle;
	
	public static Camera001Listener instance_001;
	
	public float heightOffAllown=5;
	
	void Awake ()
	{
		instance_001=this;
	}
	void Start ()
	{			
		sonPoint=CharacterConfig.instance.sonPoint;
		
		Vector3 flatForward=sonPoint.forward;
		
		flatForward.y=0;
		
		baseAngle=Vector3.Angle(transform.forward,flatForward);		
		
		base.Start();
	}
	
	public float fixedAngle=1;
	
	void Update ()
	{
		if(!sonPoint)
			return;
		
		Vector3 flatForward=sonPoint.forward;
		
		flatForward.y=0;
		
		float angle=Vector3.Angle(transform.forward,flatForward);
		
		float dot=Vector3.Dot (transform.forward,Vector3.down);
		
		// The angle is made negative when the camera's forward points above the horizontal, since
		// Vector3.Angle alone carries no sign.
		if(dot<0)
			angle*=-1;
		
		float fixAngle=baseAngle-angle;
		
		transform.RotateAround(sonPoint.position,transform.right,fixAngle);
	}
}
