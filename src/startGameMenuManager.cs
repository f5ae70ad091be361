using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Opens menus by name: the open ones fade out and are released, the linked one is loaded and its
/// root panel fades from 0 to the asked alpha. An empty linkMenu only closes, and the start screen
/// shows again unless the hero view is open. A tile's own manager keeps its menu; the first one
/// woken is the shared instance.
/// </summary>
public class startGameMenuManager : MonoBehaviour {
	public static startGameMenuManager instance;
	public string linkMenu;
	public float fadeSpeed = 0.1f;
	private static List<UIPanel> menus = new List<UIPanel>();
	
	public bool hasMenu{
		get{
			menus.RemoveAll(p => !p);
			return menus.Count > 0;
		}
	}
	
	void Awake(){
		if(!instance) instance = this;
	}
	
	public void transitionInAll(float alpha){
		transitionOutAll();
		if(string.IsNullOrEmpty(linkMenu)){
			if(MajorUIListener.instance && !GAMEMENUBUTTONLISTENER.instance) MajorUIListener.instance.startGameMenuPanel.alpha = alpha;
			return;
		}
		GameObject menu = MenuLoader.getMyMenuLoader().loadMenuByResolutionAndName(linkMenu);
		UIPanel panel = menu.GetComponent<UIPanel>();
		panel.alpha = 0;
		menus.Add(panel);
		StartCoroutine(fadeIn(panel, alpha));
	}
	
	public void transitionOutAll(){
		for(int i = 0; i < menus.Count; i++){
			if(menus[i]) StartCoroutine(fadeOut(menus[i]));
		}
		menus.Clear();
	}
	
	private IEnumerator fadeIn(UIPanel panel, float alpha){
		while(panel && menus.Contains(panel) && panel.alpha < alpha){
			panel.alpha = Mathf.Min(alpha, panel.alpha + fadeSpeed);
			yield return null;
		}
	}
	
	private IEnumerator fadeOut(UIPanel panel){
		while(panel && panel.alpha > 0){
			panel.alpha = Mathf.Max(0, panel.alpha - fadeSpeed);
			yield return null;
		}
		if(panel) NGUIDelloc.getMyDelloc().ReleasePanel(panel.gameObject);
	}
}
