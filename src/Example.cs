using UnityEngine;

/// <summary>
/// The level: starting it sets the hero running and plays the intro the camera rig flies in on.
/// </summary>
public class Example : MonoBehaviour
{
	public static Example instance;
	
	public Animation introAnimation;
	
	void Awake()
	{
		instance = this;
	}
	
	public void StartLevel()
	{
		PlayerController.instance.GetComponent<PlayerAnimation>().run();
		if (introAnimation)
			introAnimation.Play();
	}
}
