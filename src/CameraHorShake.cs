using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the object sideways about its place, a random part of radius at a time, making
/// amplitude swings a second and dying away over time.
/// </summary>
public class CameraHorShake : MonoBehaviour {
	private bool shaking = false;
	
	public bool IsShaking{
		get{ return shaking; }
	}
	
	public void ShakeRandomRadius(float radius, float amplitude, float time){
		if(shaking) return;
		StartCoroutine(shakeProc(radius, amplitude, time));
	}
	
	private IEnumerator shakeProc(float radius, float amplitude, float time){
		shaking = true;
		Vector3 origin = transform.localPosition;
		float preTime = 0;
		while(preTime < time){
			float offset = Mathf.Sin(preTime * amplitude * 2 * Mathf.PI) * Random.Range(0f, radius) * (1 - preTime / time);
			transform.localPosition = origin + Vector3.right * offset;
			preTime += Time.deltaTime;
			yield return null;
		}
		transform.localPosition = origin;
		shaking = false;
	}
}
