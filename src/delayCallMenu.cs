using UnityEngine;
using System.Collections;

/// <summary>
/// Calls menuName delay seconds after the scene starts (loadingMenu instead when overrideWithLoading
/// was set before the load). A click on it, or ContinueGame, closes the menus and starts the run, or
/// later lets the paused run go on.
/// </summary>
public class delayCallMenu : MonoBehaviour {
	public static delayCallMenu instance;
	public static bool overrideWithLoading = false;
	public string menuName;
	public string loadingMenu = "Loading";
	public float delay = 1;
	private bool started = false;
	
	void Awake(){
		instance = this;
	}
	
	IEnumerator Start(){
		string link = overrideWithLoading ? loadingMenu : menuName;
		overrideWithLoading = false;
		yield return new WaitForSeconds(delay);
		startGameMenuManager.instance.linkMenu = link;
		startGameMenuManager.instance.transitionInAll(1.0f);
	}
	
	void OnClick(){
		StopAllCoroutines();
		ContinueGame();
	}
	
	public void ContinueGame(){
		startGameMenuManager.instance.transitionOutAll();
		if(started){
			GameManager.instance.pauseGame(false);
			return;
		}
		started = true;
		GameManager.instance.startGame();
	}
}
