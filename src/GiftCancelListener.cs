using UnityEngine;

/// <summary>
/// The gift menu shows the background of the gift chosen; its cancel goes back to the hero.
/// </summary>
public class GiftCancelListener : MonoBehaviour {
	public static string backgroundName = string.Empty;
	public UISprite background;
	
	void Start(){
		background.spriteName = backgroundName;
	}
	
	void OnClick(){
		NewCharacterSelectionListener.instance.ChartInOut("Start");
	}
}
