using UnityEngine;
using System.Collections;

public delegate void OnRangeEnd(float unitWidth);

/// <summary>
/// Slides itself sideways by a width over a time, kept between positionMin and positionMax on x;
/// orgEnd hears the width once the slide ends.
/// </summary>
public class EasyScrollView : MonoBehaviour {
	public Vector3 positionMin;
	public Vector3 positionMax;
	public event OnRangeEnd orgEnd;
	private bool ranging = false;
	
	public bool isRanging{
		get{ return ranging; }
	}
	
	public void RangeLR(float width, float time){
		if(ranging) return;
		StartCoroutine(rangeProc(width, time));
	}
	
	private IEnumerator rangeProc(float width, float time){
		ranging = true;
		Vector3 fromPosition = transform.position;
		Vector3 toPosition = fromPosition;
		toPosition.x = Mathf.Clamp(fromPosition.x + width, Mathf.Min(positionMin.x, positionMax.x), Mathf.Max(positionMin.x, positionMax.x));
		float preTime = 0;
		while(preTime < time){
			transform.position = Vector3.Lerp(fromPosition, toPosition, preTime / time);
			preTime += Time.deltaTime;
			yield return null;
		}
		transform.position = toPosition;
		ranging = false;
		if(orgEnd != null) orgEnd(width);
	}
}
