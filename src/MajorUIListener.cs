/*
 * Exposes the start-game menu panel through a static instance that Awake sets.
 */
using UnityEngine;

public class MajorUIListener : MonoBehaviour {
	public UIPanel startGameMenuPanel;
	public static MajorUIListener instance;
	
	void Awake(){
		instance = this;
	}
}
