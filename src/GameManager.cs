using UnityEngine;
using System.Collections;

/// <summary>
/// The run's state: started, held (EndGame), paused for every listener, a life lost, relived, and
/// the run over with its records saved.
/// </summary>
public class GameManager : MonoBehaviour
{
	public delegate void PauseGameEvent(bool pause);
	
	public event PauseGameEvent onPauseGame;
	
	public static GameManager instance;
	
	public float gameOverDelay=1;
	
	private bool gameActive;
	
	private bool playerDead;
	
	void Awake()
	{
		instance=this;
	}
	
	public bool isGameActive()
	{
		return gameActive;
	}
	
	/// <summary>
	/// Starts the run: the player, the input, the camera, the chaser and the HUD.
	/// </summary>
	public void startGame()
	{
		gameActive=true;
		PlayerControllerHelper.instance.startGame();
		InputController.instance.startGame();
		CameraController.instance.startGame();
		DragonAutoMove.dam_Instance.StartAI();
		MenuLoader.getMyMenuLoader().loadMenuByResolutionAndName("BattleProp");
	}
	
	/// <summary>
	/// Holds the run (boss entrance, lessons) until gameRelive; the HUD leaves meanwhile.
	/// </summary>
	public void EndGame()
	{
		gameActive=false;
	}
	
	public void pauseGame(bool pause)
	{
		if(onPauseGame!=null)
			onPauseGame(pause);
	}
	
	/// <summary>
	/// Lets the run go on after EndGame or a lost life; a lost life is first relived (walked back to a
	/// safe point, which then calls this again), otherwise the input comes back. reloadHUD brings the
	/// HUD back.
	/// </summary>
	public void gameRelive(bool reloadHUD)
	{
		if(playerDead)
		{
			playerDead=false;
			DataManager.instance.ReliveTime++;
			startGameMenuManager.instance.transitionOutAll();
			CameraController.instance.enabled=true;
			CharacterReliveListener.instance.Relive();
			return;
		}
		gameActive=true;
		InputController.instance.startGame();
		if(reloadHUD)
			MenuLoader.getMyMenuLoader().loadMenuByResolutionAndName("BattleProp");
	}
	
	/// <summary>
	/// The player fell or was stopped: input and movement end, the death plays, and after
	/// gameOverDelay the life is over.
	/// </summary>
	public void gameOver(GameOverType type,bool canRelive)
	{
		if(!gameActive)
			return;
		gameActive=false;
		InputController.instance.gameOver();
		PlayerControllerHelper.instance.enabled=false;
		PlayerController.instance.GetComponent<PlayerAnimation>().gameOver(type);
		StartCoroutine(lateRestart(canRelive));
	}
	
	IEnumerator lateRestart(bool canRelive)
	{
		yield return new WaitForSeconds(gameOverDelay);
		restartGame(canRelive);
	}
	
	/// <summary>
	/// A life is over. With canRelive and lives left ContinueGame offers the relive; when it closes
	/// without one, or otherwise, the run is over: records are saved and Score shows.
	/// </summary>
	public void restartGame(bool canRelive)
	{
		gameActive=false;
		playerDead=true;
		DataManager.instance.DeathTime++;
		StartCoroutine(lifeOverProc(canRelive));
	}
	
	IEnumerator lifeOverProc(bool canRelive)
	{
		startGameMenuManager sgmManager=startGameMenuManager.instance;
		// The relive is offered only while lives are left.
		if(canRelive&&CharacterLifeListener.instance.Life>0)
		{
			sgmManager.linkMenu="ContinueGame";
			sgmManager.transitionInAll(1);
			while(sgmManager.hasMenu&&playerDead)
				yield return null;
			if(!playerDead)
				yield break;
		}
		DataManager.instance.saveRecords();
		MoneyCountEvent mcEvent=FindObjectOfType(typeof(MoneyCountEvent)) as MoneyCountEvent;
		if(mcEvent)
			mcEvent.GameOver();
		sgmManager.linkMenu="Score";
		sgmManager.transitionInAll(1);
	}
	
	public void activatePowerUp(PowerUpTypes pTypes,bool active)
	{
		if(active)
			PlayerPowerUpListener.instance.activatePowerUp(pTypes);
		else
			PlayerPowerUpListener.instance.stopPowerUp(pTypes);
	}
	
	/// <summary>
	/// Statics outlive the scene; cleared before the next run is loaded.
	/// </summary>
	public void InitAllStaticMembers()
	{
		PlatformLink.linkList.Clear();
		PlatformLink.currentPrePlatform=null;
		PlatformLink.cmpPoint=null;
		RelivePointGetter.rpGetterList.Clear();
		BLADE_LISTENER.bladeList.Clear();
		CoinCreater.unlockCoinList.Clear();
		BossModeExit.bossBattle=false;
		MoneyCountEvent.gameOver=false;
		DeathTrigger.dTrigger=null;
		TurnTrigger.tTrigger=null;
	}
}
