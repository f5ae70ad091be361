/*
 * Destroys menu roots passed through its static instance, which Awake sets.
 */
using UnityEngine;

public class NGUIDelloc : MonoBehaviour {
	private static NGUIDelloc instance;
	
	void Awake(){
		instance = this;
	}
	
	public static NGUIDelloc getMyDelloc(){
		return instance;
	}
	
	/// <summary>
	/// Callers pass transform.root, so the whole menu goes.
	/// </summary>
	public void ReleasePanel(GameObject panelRoot){
		Destroy(panelRoot);
	}
}
