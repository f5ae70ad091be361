/*
 * Start either restarts play at once or shows the start scene. When TotalScore's Again button has
 * set autoStart, the flag is consumed, the menu is hidden and the game and dragon AI resume.
 * Otherwise the start scene is created once and kept in a static field.
 */
using UnityEngine;

public class StartButtonListener : MenuClick {
	public GameObject startScene;
	
	public static bool autoStart = false;
	
	private static GameObject startSceneObject;
	// Use this for initialization
	void Start () {
		if(autoStart){
			autoStart = false;
			delayCallMenu.instance.StopAllCoroutines();
			OnClick();
			delayCallMenu.instance.ContinueGame();
			DragonAutoMove.dam_Instance.StartAI();
		}else{
			// Static, so only one start scene exists across instances; OnClick destroying it lets
			// the next Start create a fresh one.
			if(!startSceneObject){
				startSceneObject = Instantiate(startScene) as GameObject;
			}
		}
	}
	
	void OnClick() {
		metroPanel.alpha = 0;
		collider.enabled = false;
		DestroyImmediate(startSceneObject);
	}
}
