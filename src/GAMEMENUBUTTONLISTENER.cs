using UnityEngine;

/// <summary>
/// The hero view's return button: tells its listeners (the choice is saved), closes the hero
/// scenery and view, and opens linkMenu.
/// </summary>
public class GAMEMENUBUTTONLISTENER : MonoBehaviour {
	public delegate void GameMenuEvent();
	public event GameMenuEvent gsEvent;
	public string linkMenu;
	public static GAMEMENUBUTTONLISTENER instance;
	
	void Awake(){
		instance = this;
	}
	
	void OnClick(){
		if(gsEvent != null) gsEvent();
		if(CharacterSelectionSceneryListener.instance) Destroy(CharacterSelectionSceneryListener.instance.transform.root.gameObject);
		NGUIDelloc.getMyDelloc().ReleasePanel(transform.root.gameObject);
		instance = null;
		startGameMenuManager.instance.linkMenu = linkMenu;
		startGameMenuManager.instance.transitionInAll(1.0f);
	}
}
