/*
 * Publishes its UIPanel as a static themePanel and, while the game is active, fades it out by 0.1
 * per frame.
 */
using UnityEngine;

public class ThemePanelListener : MonoBehaviour {
	private UIPanel panel;
	public static UIPanel themePanel;
	void Awake(){
		panel = GetComponent<UIPanel>();
		themePanel = panel;
	}
	void Update () {
		if(!GameManager.instance.isGameActive()){
			return ;
		}
		if(panel.alpha > 0){
			panel.alpha -= 0.1f;
			
		}
	}
}
