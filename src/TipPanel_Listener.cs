/*
 * Shows the tip panel after a delay. It starts at its "Target" state, slides to "Start", enables
 * the label camera until the tip label stops animating, then slides back.
 */
using UnityEngine;
using System.Collections;

public class TipPanel_Listener : MonoBehaviour {
	public float delay = 5;
	private multyTransformConfig mtConfig;
	public float transitionInTime = 0.25f;
	public float transitionOutTime = 0.25f;
	public GameObject tipLabelCamera;
	
	// Use this for initialization
	private IEnumerator Start () {
		mtConfig = GetComponent<multyTransformConfig>();
		if (!mtConfig) yield break;
		
		mtConfig.viewAsTargetStateMent();
		yield return new WaitForSeconds(delay);
		mtConfig.lerpToStatePointInTime ("Start", transitionInTime);
		while (mtConfig.needWait) yield return null;
		
		// The check below waits both for the label instance to exist and for its animation to end.
		tipLabelCamera.SetActive (true);
		while (!TipLabel_Listener.instance || TipLabel_Listener.instance.isTiping)
			yield return null;
		tipLabelCamera.SetActive (false);
		
		mtConfig.lerpToStatePointInTime ("Target", transitionOutTime);
	}
}
