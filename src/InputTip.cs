/*
 * Loops an input hint: the sprite fades in, slides from fromTransform's starting position to its
 * own starting position, fades out and repeats, with the shared TrainUIManager tip sprite
 * following its alpha. TipLoop starts the loop and EndTipLoop stops and hides it.
 */
using UnityEngine;
using System.Collections;

public class InputTip : MonoBehaviour {
	public Transform fromTransform;
	private Vector3 fromPosition;
	private Vector3 toPosition;
	/// <summary>
	/// Set by TipLoop and cleared only by EndTipLoop, so repeated TipLoop calls start at most one
	/// loop.
	/// </summary>
	private bool needWait;
	private UISprite sprite;
	public string tipSpriteName = "PUP";
	// Use this for initialization
	void Start () {
		// Both endpoints are captured once here, so later movement of fromTransform does not
		// change the path.
		fromPosition = fromTransform.position;
		toPosition = transform.position;
		sprite = GetComponent<UISprite>();
	}
	public void TipLoop(){
		if(needWait){
			return;
		}
		needWait = true;
		StartCoroutine(tipLoopProc());
	}
	private IEnumerator tipLoopProc(){
		UISprite tipSprite = TrainUIManager.instance.tipSprite;
		tipSprite.spriteName = tipSpriteName;

		transform.position = fromPosition;
		float duration = ValidDatas.instance.Time_TipArrowLoopOnce;
		
		float preTime = 0;
		// Each step adds 0.1 per frame, so the fade takes about ten frames.
		while(sprite.alpha < 1.0f){
			sprite.alpha += 0.1f;
			tipSprite.alpha = sprite.alpha;
			yield return null;
		}
		while(preTime < duration){
			float lerpValue = preTime/duration;
			transform.position = Vector3.Lerp(fromPosition,toPosition,lerpValue);
			// Advances by the fixed timestep once per rendered frame, so the slide's real length
			// depends on frame rate.
			preTime += Time.fixedDeltaTime;
			yield return null;
		}
		
		while(sprite.alpha >0){
			sprite.alpha -= 0.1f;
			tipSprite.alpha = sprite.alpha;
			yield return null;
		}
		
		
		
		// Restarting itself repeats the cycle until EndTipLoop's StopAllCoroutines ends it.
		StartCoroutine(tipLoopProc());
	}
	public void EndTipLoop(){
		StopAllCoroutines();
		needWait = false;
		sprite.alpha = 0;
		TrainUIManager.instance.tipSprite.alpha = 0;
	}
}
