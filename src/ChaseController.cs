using UnityEngine;

/// <summary>
/// Ends the run when the chasing dragon reaches the player; enabled only while the player is on the
/// ground.
/// </summary>
public class ChaseController : MonoBehaviour
{
	public static ChaseController instance;
	
	private bool caught;
	
	void Awake()
	{
		instance=this;
	}
	
	void FixedUpdate()
	{
		DragonAutoMove dam=DragonAutoMove.dam_Instance;
		
		PlayerControllerHelper pcHelper=PlayerControllerHelper.instance;
		
		if(caught||!dam.enableDragon||!pcHelper||!GameManager.instance.isGameActive())
			return;
		
		if(Vector3.Distance(dam.transform.position,pcHelper.transform.position)<PlayerPowerUpListener.instance.dangerousDistance)
		{
			caught=true;
			
			PlayerPowerUpListener.instance.GameOverTrigger();
		}
	}
	
	/// <summary>
	/// Quit ends a game over (the run goes on); any other type is the run ending.
	/// </summary>
	public void gameOver(GameOverType type)
	{
		caught=type!=GameOverType.Quit;
	}
	
	/// <summary>
	/// While the player is put back, the dragon is kept behind the relive point and falls back
	/// afterwards.
	/// </summary>
	public void Relive()
	{
		DragonRelivePointGetter.drp_Instance.ResetPlatform();
		
		DragonAutoMove.dam_Instance.resetSpeed();
	}
}
