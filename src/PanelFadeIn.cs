using UnityEngine;
using System.Collections;

/// <summary>
/// Brings its panel out of the dark: alpha from 0 to 1 by fadeSpeed a frame, isFadingOut meanwhile.
/// </summary>
public class PanelFadeIn : MonoBehaviour {
	public float fadeSpeed = 0.05f;
	private bool fadingOut = false;
	
	public bool isFadingOut{
		get{ return fadingOut; }
	}
	
	IEnumerator Start(){
		UIPanel panel = GetComponent<UIPanel>();
		panel.alpha = 0;
		fadingOut = true;
		while(panel.alpha < 1){
			panel.alpha = Mathf.Min(1, panel.alpha + fadeSpeed);
			yield return null;
		}
		fadingOut = false;
	}
}
