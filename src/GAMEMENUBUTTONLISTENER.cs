using UnityEngine;

/// <summary>
/// The hero view's return button: tells its listeners that still exist (the choice is saved),
/// closes the hero scenery and view, and opens linkMenu.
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
		if(gsEvent != null)
			foreach(GameMenuEvent e in gsEvent.GetInvocationList())
				if(!(e.Target is Object) || (Object)e.Target) e();
		if(CharacterSelectionSceneryListener.instance) Destroy(CharacterSelectionSceneryListener.instance.transform.root.gameObject);
		NGUIDelloc.getMyDelloc().ReleasePanel(transform.root.gameObject);
		startGameMenuManager.instance.linkMenu = linkMenu;
		startGameMenuManager.instance.transitionInAll(1.0f);
	}
}
