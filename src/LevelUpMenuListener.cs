using UnityEngine;
using System.Collections;

/// <summary>
/// The level-up menu eases out: its parts move to their Target points, then the hero view comes
/// back (or opens the link the hero view holds).
/// </summary>
public class LevelUpMenuListener : MonoBehaviour {
	public float transitionOutTime = 0.25f;
	
	public void EaseOut(){
		StartCoroutine(easeOutProc());
	}
	
	private IEnumerator easeOutProc(){
		multyTransformConfig[] mtConfigs = GetComponentsInChildren<multyTransformConfig>();
		for(int i = 0; i < mtConfigs.Length; i++) mtConfigs[i].lerpToStatePointInTime("Target", transitionOutTime);
		for(int i = 0; i < mtConfigs.Length; i++){
			while(mtConfigs[i].needWait) yield return null;
		}
		NewCharacterSelectionListener.instance.ChartInOut("Start");
	}
}
