using UnityEngine;

/// <summary>
/// Swipes become turns at junctions, lane changes, jumps, slides and, with free
/// horizontal movement, dodges; a tap attacks; with free horizontal movement the tilt steers.
/// Switched on by startGame and off by gameOver.
/// </summary>
public class InputController : MonoBehaviour
{
	public static InputController instance;
	
	public bool freeHorizontalMovement;
	
	// Pointer travel in pixels that makes a swipe; less is a tap.
	public float swipeDistance=30;
	
	private bool pressed;
	
	private bool swiped;
	
	private Vector3 pressPosition;
	
	private bool onBeforePause;
	
	private PlayerControllerHelper pcHelper
	{
		get{return PlayerControllerHelper.instance;}
	}
	
	void Awake()
	{
		instance=this;
		enabled=false;
	}
	
	void Start()
	{
		GameManager.instance.onPauseGame+=OnPauseGame;
	}
	
	void OnDestroy()
	{
		GameManager.instance.onPauseGame-=OnPauseGame;
	}
	
	// A pause switches the input off and its end back to what it was.
	void OnPauseGame(bool pause)
	{
		if(pause)
		{
			onBeforePause=enabled;
			enabled=false;
		}
		else if(onBeforePause)
		{
			onBeforePause=false;
			enabled=true;
		}
	}
	
	public void startGame()
	{
		pressed=false;
		enabled=true;
	}
	
	public void gameOver()
	{
		enabled=false;
	}
	
	void Update()
	{
		if(freeHorizontalMovement)
			pcHelper.moveHorizontalByAcceleration(Input.acceleration.x);
		
		if(Input.GetMouseButtonDown(0))
		{
			pressed=true;
			swiped=false;
			pressPosition=Input.mousePosition;
		}
		if(!pressed)
			return;
		Vector3 delta=Input.mousePosition-pressPosition;
		// A swipe acts as soon as it is long enough, once per press.
		if(!swiped&&delta.magnitude>=swipeDistance)
		{
			swiped=true;
			if(Mathf.Abs(delta.x)>Mathf.Abs(delta.y))
				horizontal(delta.x>0);
			else if(delta.y>0)
				up();
			else
				down();
		}
		if(Input.GetMouseButtonUp(0))
		{
			pressed=false;
			if(!swiped)
				pcHelper.Attack();
		}
	}
	
	void horizontal(bool right)
	{
		// Near the end of a junction piece the swipe takes the turn instead.
		if(pcHelper.turn(right))
			return;
		if(freeHorizontalMovement)
			pcHelper.Trip(right);
		else
			pcHelper.changeSlot(right);
	}
	
	void up()
	{
		if(!trainAccept("Jump"))
			return;
		PlayerController.instance.jump(false);
	}
	
	void down()
	{
		if(!trainAccept("Slide"))
			return;
		PlayerController.instance.slide();
	}
	
	/// <summary>
	/// As for lane changes: while a lesson asks for another input this one is refused; the asked
	/// one completes the lesson.
	/// </summary>
	bool trainAccept(string inputEvent)
	{
		TrainUIManager tuManager=TrainUIManager.instance;
		if(!tuManager||string.IsNullOrEmpty(tuManager.playerInputEvent))
			return true;
		if(tuManager.playerInputEvent!=inputEvent)
			return false;
		tuManager.canContinue=true;
		return true;
	}
}
