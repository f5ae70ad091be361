using UnityEngine;
using System.Collections;

/// <summary>
/// A tile of the metro panel: a click records itself as the last click and fades the metro panel
/// to 0 by fadeSpeed a frame; once the panel is out, a click nothing took is cleared.
/// </summary>
public class MenuClick : MonoBehaviour {
	public static MenuClick mClick;
	public UIPanel metroPanel;
	public float fadeSpeed = 0.1f;
	
	IEnumerator OnClick(){
		mClick = this;
		while(metroPanel.alpha > 0){
			metroPanel.alpha = Mathf.Max(0, metroPanel.alpha - fadeSpeed);
			yield return null;
		}
		if(mClick == this) mClick = null;
	}
}
