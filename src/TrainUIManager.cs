/*
 * Runs the training lessons. Each teach method hides the skip button and starts a coroutine with
 * an input event name and the matching InputTip. That coroutine loops the hint until other code
 * sets canContinue, then stops the hint and revives the game. tipSprite is shared with the
 * InputTip loops.
 */
using UnityEngine;
using System.Collections;

public class TrainUIManager : MonoBehaviour {
	public UISprite tipSprite;
	public GameObject skipButton;
	public InputTip tipUp;
	public InputTip tipDown;
	public InputTip tipLeft;
	public InputTip tipRight;
	
	public static TrainUIManager instance;
	void Awake () {
		instance = this;
	}
	
	[HideInInspector]
	public bool canContinue;
	/// <summary>
	/// Exposed as playerInputEvent so other code can tell which input the current lesson expects.
	/// </summary>
	private string inputEventName;
	public string playerInputEvent{
		get{
			return inputEventName;
		}
	}
	public void JumpTeach(){
		skipButton.SetActive(false);
		StartCoroutine(teachProc("Jump",tipUp));
	}
	
	public void SlideTeach(){
		skipButton.SetActive(false);
		StartCoroutine(teachProc("Slide",tipDown));
	}
	public void RightSlotTeach(){
		skipButton.SetActive(false);
		StartCoroutine(teachProc("RightSlot",tipRight));
	}
	public void LeftSlotTeach(){
		skipButton.SetActive(false);
		StartCoroutine(teachProc("LeftSlot",tipLeft));
	}
	//hold on teach......
	private IEnumerator teachProc(string eventName, InputTip inputTip){
			inputEventName = eventName;
			InputController inputController = InputController.instance;
			GameManager gameManager = GameManager.instance;
			inputController.startGame();
			gameManager.EndGame();
			inputTip.TipLoop();
			// canContinue must be set from outside; the lesson waits here until then.
			while(!canContinue){
					yield return null;
			}
			// Reset so the next lesson waits for its own input.
			canContinue = false;
			inputTip.EndTipLoop();
			inputController.gameOver();
			gameManager.gameRelive(true);
	}
}
