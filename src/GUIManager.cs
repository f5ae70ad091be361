using UnityEngine;

/// <summary>
/// Shows the hint sprite named after a tutorial type, and hides it again.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public UISprite tutorialSprite;
	
	public static GUIManager instance;
	
	void Awake()
	{
		instance=this;
		tutorialSprite.alpha=0;
	}
	
	public void showTutorial(bool show,TutorialType tutorialType)
	{
		if(show)
		{
			tutorialSprite.spriteName=tutorialType.ToString();
			tutorialSprite.alpha=1;
		}
		else if(tutorialSprite.spriteName==tutorialType.ToString())
		{
			tutorialSprite.alpha=0;
		}
	}
}
