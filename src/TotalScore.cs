/*
 * Runs the game-over screen. Again, Menu and Share each play their button fade; Again and Menu
 * also set static flags for the next scene and reset GameManager's static state. Share captures
 * the screen, saves it as "0" and opens the share menu. ShowNumber writes an integer into a row of
 * digit sprites for this and other screens.
 */
using UnityEngine;
using System.Collections;

public class TotalScore : MonoBehaviour {
	public GameObject AgainBtn;
	public GameObject MenuBtn;
	public GameObject ShareBtn;

	public UISprite GameOverTexture;

	public static TotalScore t_instance;
	void Awake () {
		t_instance = this;
	}
	// Use this for initialization
	void Start () {
		UIEventListener.Get(AgainBtn).onClick = PressAgainBtn;
		UIEventListener.Get(MenuBtn).onClick = PressMenuBtn;
		UIEventListener.Get(ShareBtn).onClick = PressShareBtn;
		GameOverTexture.spriteName = GameTime_Listener.instance.getGameOverName();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void PressAgainBtn(GameObject btn){
		btn.GetComponent<UIFadeManager>().btnClicked();
		// Read by StartButtonListener.Start, which then skips the start scene and resumes play.
		StartButtonListener.autoStart = true;
		TrainManager.autoEndTrain = true;
		GameManager.instance.InitAllStaticMembers();
	}
	void PressMenuBtn(GameObject btn){
		delayCallMenu.overrideWithLoading = true;
		btn.GetComponent<UIFadeManager>().btnClicked();
		GameManager.instance.InitAllStaticMembers();
	}
	void PressShareBtn(GameObject btn){
		btn.GetComponent<UIFadeManager>().btnClicked();
		// Returns while the camera is still busy with an earlier capture.
		if(PlayingCameraAdjust.getMyCameraAdjust().needWait){
			return;
		}
		SectionCaptureListener.getMyCaptureListener().setCaptureRect();
		StartCoroutine(loadAsSoonAsCaputure());
	}
	private IEnumerator loadAsSoonAsCaputure(){
		while(!PlayingCameraAdjust.getMyCameraAdjust ().captureTex){
			yield return null;
		}
		// Saved under "0" because ShareUI loads the image through fileName(0).
		PlayingCameraAdjust.getMyCameraAdjust().SaveCapture("0");
		startGameMenuManager.instance.linkMenu = "Share";
		startGameMenuManager.instance.transitionInAll(1.0f);
	}
	public void ShowNumber(int x , UISprite[] Digits){
		string strs = x.ToString();
		
		for(int i =0;i < Digits.Length;i++){
				// Hides slots to the left of the number: with 10 slots and "345", slots 0–6 hide
				// and slots 7–9 get 3, 4 and 5.
				if(Digits.Length-i > strs.Length){
					Digits[i].gameObject.SetActive(false);
				}else{
					Digits[i].gameObject.SetActive(true);
					// When the number has more digits than slots, only its last Digits.Length
					// digits are shown; 1234 in three slots shows 234.
					ChangePicture(Digits[i],strs[strs.Length+i-Digits.Length].ToString());	
				}
		}
		
	}

	public void ChangePicture(UISprite Number,string PictureName){
		// Sprite names are the digit characters themselves, "0" to "9".
		Number.spriteName = PictureName;
	}
}
