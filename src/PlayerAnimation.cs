using UnityEngine;

/// <summary>
/// Plays the hero's clips by name on its Animation.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
	public string runAnimationName="run";
	public string jumpAnimationName="jump";
	public string slideAnimationName="slide";
	public string attackAnimationName="attack";
	public string idleAnimationName="idle";
	public string fallAnimationName="fall";
	public string deathAnimationName="death";
	
	public float attackSpeed=1;
	
	public void run()
	{
		animation.Play(runAnimationName);
	}
	
	public void jump()
	{
		animation.Play(jumpAnimationName);
	}
	
	public void slide()
	{
		animation.Play(slideAnimationName);
	}
	
	public void attack()
	{
		animation[attackAnimationName].speed=attackSpeed;
		animation.Play(attackAnimationName);
	}
	
	public void idle()
	{
		animation.Play(idleAnimationName);
	}
	
	/// <summary>
	/// A pit plays the fall, any other end the death clip.
	/// </summary>
	public void gameOver(GameOverType type)
	{
		animation.Play(type==GameOverType.Pit?fallAnimationName:deathAnimationName);
	}
}
