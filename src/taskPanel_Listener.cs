/*
 * Sets up the task panel: it puts the transform config in its target state, fills every child task
 * row, then animates the panel to its "Start" state in 0.25 s. A static instance points at the
 * last-awakened panel.
 */
using UnityEngine;

public class taskPanel_Listener : MonoBehaviour {
	private multyTransformConfig mtConfig;
	public static taskPanel_Listener instance;
	void Awake(){
		instance = this;
	}
	void Start () {
		mtConfig = GetComponent<multyTransformConfig>();
		// Switched to the target state before rendering so the rows are filled before the
		// animation runs.
		mtConfig.viewAsTargetStateMent();
		PanelTask_Listener[] ptlArray = GetComponentsInChildren<PanelTask_Listener>();
		for(int i=0;i<ptlArray.Length;i++){
			ptlArray[i].RenderItem();
		}
		mtConfig.lerpToStatePointInTime("Start",0.25f);
	}
}
