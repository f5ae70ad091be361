/*
 * Start waits for the player and its CameraPoint child, then snaps the camera to that point. It
 * casts the camera's view ray onto the vertical plane through the player spanned by the player's
 * right and up axes. On a hit it places a SonPoint object where the ray meets the plane, parents
 * it beside the camera and records the camera's height above the player.
 */
using UnityEngine;
using System.Collections;

public class Camera003Listener : MonoBehaviour
{
	private Transform cameraPoint;
	
	private GameObject sonPoint;
	
	private Transform playerTransform;
	
	private float hitDistance;

	private Plane plane;
	
	/// <summary>
	/// Stays at -1 if the view ray misses the plane.
	/// </summary>
	private float baseHeight=-1;
	
	private Vector3 localOffVec;

	// Use this for initialization
	IEnumerator Start ()
	{
		while(!PlayerController.instance)
			yield return null;
		
		playerTransform=PlayerController.instance.transform;
		
		while(!playerTransform.Find("CameraPoint"))
			yield return null;
		
		cameraPoint=playerTransform.Find("CameraPoint");
		
		transform.position=cameraPoint.position;
		
		transform.rotation=cameraPoint.rotation;
		
		plane=new Plane(playerTransform.position,playerTransform.position+playerTransform.right,playerTransform.position+playerTransform.up);
		
		Ray ray=new Ray(transform.position,transform.forward);
		
		if(plane.Raycast(ray,out hitDistance))
		{
			sonPoint=new GameObject("SonPoint");
			
			sonPoint.transform.position=transform.position+transform.forward*hitDistance;
			
			sonPoint.transform.parent=transform.parent;
			
			baseHeight=transform.position.y-playerTransform.position.y;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
