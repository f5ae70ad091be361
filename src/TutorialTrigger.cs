/*
 * Shows the tutorial of the chosen type while a collider on the "Player" layer is inside this
 * trigger, and hides it when the collider leaves.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class TutorialTrigger : MonoBehaviour {
	
	public TutorialType tutorialType;
	
	private int playerLayer;
	
	public void Awake () {
		playerLayer = LayerMask.NameToLayer ("Player");
		this.enabled = false;
	}
	
	public void OnTriggerEnter(Collider other){
		if (other.gameObject.layer == playerLayer) {
			StartCoroutine(showTutorial(true));
		}
	}
	public void OnTriggerExit(Collider other){
		if (other.gameObject.layer == playerLayer) {
			StartCoroutine(showTutorial(false));
		}
	}
	
	IEnumerator showTutorial(bool show){
		// The GUI call is deferred to the end of the frame in which the trigger event fires.
		yield return new WaitForEndOfFrame();
		GUIManager.instance.showTutorial (show, tutorialType);
	}
}
