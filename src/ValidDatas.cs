using UnityEngine;

/// <summary>
/// Tuning values shared by the run's listeners, and the gameplay state the pause button asks about.
/// </summary>
public class ValidDatas : MonoBehaviour
{
	public static ValidDatas instance;
	
	public Vector3 cameraPositionLift = Vector3.zero;
	public Vector3 cameraAngleLift = Vector3.zero;
	
	public float preViewScale = 1;
	public float preViewDistance = 0;
	
	// The relive walk back stays short of dragonNearDistance, so the chaser is put back behind the player.
	public float dragonNearDistance = 10;
	public float turnBackDistance = 6;
	
	public float Time_TipArrowLoopOnce = 1;
	
	public float ITEM_ICON_shakeRadius = 5;
	public float ITEM_ICON_amplitude = 2;
	public float ITEM_ICON_time = 0.5f;
	
	public float timeTo_FV_SU = 0.5f;
	public float timeBackFromSpeedUp = 1;
	
	private bool paused;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		GameManager.instance.onPauseGame += OnPauseGame;
	}
	
	void OnDestroy()
	{
		GameManager.instance.onPauseGame -= OnPauseGame;
	}
	
	void OnPauseGame(bool pause)
	{
		paused = pause;
	}
	
	public bool IsGamePlaying
	{
		get{return GameManager.instance.isGameActive() && !paused;}
	}
	
	/// <summary>
	/// Freezes the run while a menu is laid over it; the menu's continue resumes it.
	/// </summary>
	public void FreezeExit()
	{
		GameManager.instance.pauseGame(true);
	}
}
