/*
 * Lets a menu button open the start-game menu. A click waits until MenuClick.mClick is this button
 * and the start panel has faded fully. With autoClick set, the click is sent automatically shortly
 * after start.
 */
using UnityEngine;
using System.Collections;

public class StartMenuClick : MonoBehaviour {
	public static bool autoClick = false;
	public startGameMenuManager sgmManager;
	IEnumerator Start(){
		if(autoClick){
			autoClick = false;
			// The short delay lets other objects finish starting before the click is sent.
			yield return new WaitForSeconds(0.1f);
			SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator OnClick() {
		while(MenuClick.mClick.gameObject != gameObject){
			yield return null;
		}
		while(MajorUIListener.instance.startGameMenuPanel.alpha != 0){
			yield return null;
		}
		sgmManager.transitionInAll(1.0f);
		// Clearing mClick releases the click so another button can take it.
		MenuClick.mClick = null;

	}
}
