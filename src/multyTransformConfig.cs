/*
 * Moves and scales the object between cached world positions and two set scales: a caller starts a
 * move or a scale, then polls needWait or scaleWait, which Update clears once its blend reaches 1.
 * A position is cached per state name on first request; "Target" reads targetPoint, and any other
 * name takes where the object stands at that moment.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Two state points in world space: "Start" is where the object stands on waking, "Target"
/// where targetPoint stands when first asked for. Moves and scales run in Update over the given time.
/// </summary>
public class multyTransformConfig : MonoBehaviour {
	public Transform targetPoint;
	public Vector3 startScale = Vector3.one;
	public Vector3 targetScale = Vector3.one;
	
	private Dictionary<string, Vector3> statePoints = new Dictionary<string, Vector3>();
	private Vector3 fromPosition, toPosition, fromScale, toScale;
	private float moveTime, movePreTime, scaleTime, scalePreTime;
	
	public bool needWait{ get; private set; }
	public bool scaleWait{ get; private set; }
	
	void Awake(){
		getStatePoint("Start");
	}
	
	public void fetchStatePoint(string state){
		statePoints[state] = state == "Target" ? targetPoint.position : transform.position;
	}
	
	public Vector3 getStatePoint(string state){
		if(!statePoints.ContainsKey(state)) fetchStatePoint(state);
		return statePoints[state];
	}
	
	public void viewAsTargetStateMent(){
		// Stops a running move, so Update can't pull the object back off the target.
		needWait = false;
		transform.position = getStatePoint("Target");
	}
	
	public void lerpToStatePointInTime(string state, float time){
		fromPosition = transform.position;
		toPosition = getStatePoint(state);
		moveTime = time;
		movePreTime = 0;
		needWait = true;
	}
	
	public void lerpToScaleInTime(string state, float time){
		// Any state but "Target" runs in reverse, from targetScale back to startScale; the scale
		// snaps to the starting value at once.
		fromScale = state == "Target" ? startScale : targetScale;
		toScale = state == "Target" ? targetScale : startScale;
		transform.localScale = fromScale;
		scaleTime = time;
		scalePreTime = 0;
		scaleWait = true;
	}
	
	void Update(){
		if(needWait){
			movePreTime += Time.deltaTime;
			// A time of zero or less finishes in one frame; with time 0.5, after 0.25 seconds the
			// blend is 0.5, halfway.
			float lerpValue = moveTime > 0 ? Mathf.Clamp01(movePreTime / moveTime) : 1;
			transform.position = Vector3.Lerp(fromPosition, toPosition, lerpValue);
			needWait = lerpValue < 1;
		}
		if(scaleWait){
			scalePreTime += Time.deltaTime;
			float lerpValue = scaleTime > 0 ? Mathf.Clamp01(scalePreTime / scaleTime) : 1;
			transform.localScale = Vector3.Lerp(fromScale, toScale, lerpValue);
			scaleWait = lerpValue < 1;
		}
	}
}
