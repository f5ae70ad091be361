using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hints kept by key: each ScaleAndFadeKey call grows the hint from minScale toward maxScale times
/// its original scale by scaleSpeed and lowers its widgets' alpha by alphaSpeed.
/// </summary>
public class originalUIHint : MonoBehaviour {
	private static originalUIHint instance;
	private Dictionary<string, Transform> hints = new Dictionary<string, Transform>();
	private Dictionary<string, Vector3> originalScales = new Dictionary<string, Vector3>();
	private Dictionary<string, float> scales = new Dictionary<string, float>();
	
	void Awake(){
		instance = this;
	}
	
	public static originalUIHint getMyUIHint(){
		return instance;
	}
	
	public void setHint(string key, Transform hint){
		if(hints.ContainsKey(key) && hints[key] == hint) return;
		hints[key] = hint;
		originalScales[key] = hint.localScale;
		scales.Remove(key);
	}
	
	public void ScaleAndFadeKey(string key, float maxScale, float scaleSpeed, float minScale, float alphaSpeed){
		if(!hints.ContainsKey(key) || !hints[key]) return;
		Transform hint = hints[key];
		float scale = scales.ContainsKey(key) ? scales[key] : minScale;
		scale = Mathf.Min(maxScale, scale + scaleSpeed);
		scales[key] = scale;
		hint.localScale = originalScales[key] * scale;
		UIWidget[] widgets = hint.GetComponentsInChildren<UIWidget>();
		for(int i = 0; i < widgets.Length; i++) widgets[i].alpha = Mathf.Max(0, widgets[i].alpha - alphaSpeed);
	}
}
