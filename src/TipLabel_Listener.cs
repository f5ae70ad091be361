/*
 * Plays the tip animation each time the object is enabled, and isTiping reports whether that
 * animation is still running.
 */
using UnityEngine;

public class TipLabel_Listener : MonoBehaviour {
	private multyTransformConfig mt_Tip;
	public UIFadeManager uif_Mark;
	public float oneLoopTime = 2;
	public static TipLabel_Listener instance;
	public bool isTiping{
		// False before the first OnEnable, because mt_Tip is still null.
		get{ return mt_Tip && mt_Tip.needWait; }
	}
	
	// Use this for initialization
	void Awake () {
		instance = this;
	}	
	
	void OnEnable(){
		uif_Mark.btnClicked();
		mt_Tip = GetComponent<multyTransformConfig>();
		mt_Tip.lerpToStatePointInTime("Target", oneLoopTime);
	}
}
