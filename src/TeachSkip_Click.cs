/*
 * Skips training once: the first click plays the button fade and, when it ends, calls
 * TrainManager.EndTrain, while later clicks are ignored.
 */
using UnityEngine;
using System.Collections;

public class TeachSkip_Click : MonoBehaviour {
	private bool clicked;
	IEnumerator OnClick() {
		if(clicked){
			yield break;
		}
		clicked = true;
		UIFadeManager uifManager = GetComponent<UIFadeManager>();
		uifManager.btnClicked();
		while(uifManager.isFading){
			yield return null;
		}
		TrainManager.instance.EndTrain();
	}
}
