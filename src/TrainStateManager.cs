/*
 * Shows a training prompt: Tip sets the sprite, fades it in, scales it from minMulty to
 * maxiumMulty of its current scale through multyTransformConfig, then fades it out. isTiping
 * reports whether one is running, and new tips are ignored meanwhile.
 */
using UnityEngine;
using System.Collections;
public class TrainStateManager : MonoBehaviour {
	public float minMulty = 0.8f;
	public float maxiumMulty = 1.3f;
	public float maxiumDur = 1.0f;
	/// <summary>
	/// Alpha added per frame; 0.5 reaches full opacity in two frames.
	/// </summary>
	public float alphaFadePre = 0.5f;
	public float alphaFadeBack = 0.5f;
	
	public static TrainStateManager instance;
	private UISprite sprite;
	private multyTransformConfig mtConfig;
	void Awake () {
		instance = this;
		sprite = GetComponent<UISprite>();
		mtConfig = GetComponent<multyTransformConfig>();
	}
	private bool tipStart;
	public bool isTiping{
		get{
			return tipStart;	
		}
	}
	public void Tip(string info){
		if(tipStart)
			return;
		tipStart = true;
		AudioManager.instance.playSoundEffect(SoundEffects.READY_GO_EFFECT);
		sprite.spriteName = info;
		sprite.MakePixelPerfect();
		// Both scales are multiples of the localScale at call time: 0.8x and 1.3x by default.
		mtConfig.startScale = transform.localScale*minMulty;
		mtConfig.targetScale = transform.localScale*maxiumMulty;
		StartCoroutine(tipProc());
	}
	private IEnumerator tipProc(){
		while(sprite.alpha < 1.0f){
			sprite.alpha += alphaFadePre;
			yield return null;
		}
		mtConfig.lerpToScaleInTime("Target",maxiumDur);
		// Fades out only after the scale lerp reports it is finished.
		while(mtConfig.scaleWait){
			yield return null;
		}
		while(sprite.alpha > 0){
			sprite.alpha -= alphaFadeBack;
			yield return null;
		}
		// Cleared last so a new Tip cannot start mid-fade.
		tipStart = false;
	}
}
