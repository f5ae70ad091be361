/*
 * Pauses the game from a button and waits for the pause menu to come and go. A click is ignored
 * unless the game is playing, the button isn't fading and no earlier pause is still pending.
 * CallMenuIn slides both side panels to "Target", and the coroutine slides them back to "Start"
 * once the menu closes.
 */
using UnityEngine;
using System.Collections;

public class PauseButton_Listener : MonoBehaviour {

	public multyTransformConfig mtConfigLeft;
	public multyTransformConfig mtConfigRight;
	public GameObject pauseButton;
	private bool needWait = false;
	public static PauseButton_Listener instance;
	
	void Awake(){
		instance = this;
	}
	
	// Use this for initialization	
	void Start () {
		UIEventListener.Get (pauseButton).onClick = OnPausePress;
	}
	
	public void OnPausePress (GameObject btn) {
		if (!ValidDatas.instance.IsGamePlaying) return;
		
		UIFadeManager fb = pauseButton.GetComponent<UIFadeManager>();
		if (fb && fb.isFading) return;
		if (fb) fb.btnClicked();
		// needWait stays true until the panels have returned, which blocks repeated pauses.
		if (needWait) return;
		needWait = true;
		
		ValidDatas.instance.FreezeExit ();
		CallMenuIn ("ContinueGame",1f);
	}
	
	public void CallMenuIn(string linkMenu, float targetAlpha = 1f)
	{
		startGameMenuManager.instance.linkMenu = linkMenu;
		startGameMenuManager.instance.transitionInAll (targetAlpha);
		mtConfigLeft.lerpToStatePointInTime ("Target", 0.25f);
		mtConfigRight.lerpToStatePointInTime ("Target", 0.25f);
		
		StartCoroutine (waitUntilContinueGame());
	}
	
	/// <summary>
	/// Waits for the menu to appear first, so an immediate hasMenu of false isn't mistaken for the
	/// menu having closed.
	/// </summary>
	private IEnumerator waitUntilContinueGame()
	{
		//等待出現選單
		while (!startGameMenuManager.instance.hasMenu)
			yield return null;
		//等待結束選單
		while(startGameMenuManager.instance.hasMenu)
			yield return null;
		
		mtConfigLeft.lerpToStatePointInTime("Start", 0.25f);
		mtConfigRight.lerpToStatePointInTime("Start", 0.25f);
		while(mtConfigLeft.needWait) yield return null;
		while(mtConfigRight.needWait) yield return null;
		// Cleared only after both panels finish moving back.
		needWait = false;
	}

}
