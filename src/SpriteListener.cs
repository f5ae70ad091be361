/*
 * Plays the purchase-success sound on start, then Action slides the object to a target, holds it
 * there, slides it back and releases its root panel through NGUIDelloc.
 */
using UnityEngine;
using System.Collections;

public class SpriteListener : MonoBehaviour {
	public float transitionInTime = 0.25f;
	public float transitionOutTime = 0.25f;
	public float stayTime = 0.5f;

	// Use this for initialization
	void Start () {
		AudioManager.instance.playSoundEffect(SoundEffects.BUYSUCCESSEFFECT);
	}

	public void Action(Vector3 targetPosition){
		Vector3 curPos = transform.position;
		// The y is matched first, so the slide is horizontal and the return point shares the
		// target's y.
		curPos.y = targetPosition.y;
		transform.position = curPos;
		StartCoroutine(switchToTargetProc(targetPosition));
	}

	private IEnumerator switchToTargetProc(Vector3 targetPosition){
		Vector3 prePosition = transform.position;
		float preTime = 0;
		while(preTime < transitionInTime){
			float lerpValue = preTime / transitionInTime;
			// Lerping from the current position with a growing factor eases toward the target; the
			// next line after the loop snaps it there exactly.
			transform.position = Vector3.Lerp(transform.position,targetPosition,lerpValue);
			preTime+= Time.deltaTime;
			yield return null;
		}
		transform.position = targetPosition;
		yield return new WaitForSeconds(stayTime);
		preTime = 0;
		while(preTime < transitionOutTime){
			float lerpValue = preTime / transitionOutTime;
			transform.position = Vector3.Lerp(transform.position,prePosition,lerpValue);
			preTime+= Time.deltaTime;
			yield return null;
		}
		transform.position = prePosition;
		// The whole root object is released once the return slide ends.
		NGUIDelloc.getMyDelloc().ReleasePanel(transform.root.gameObject);
	}
}
