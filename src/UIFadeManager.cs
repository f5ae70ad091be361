using UnityEngine;
using System.Collections;

/// <summary>
/// A clicked button blinks: its widgets fade to 0 and back over time seconds. A negative time
/// blinks once a second until OnDisable.
/// </summary>
public class UIFadeManager : MonoBehaviour {
	public float time = 0.3f;
	private UIWidget[] widgets = new UIWidget[0];
	private float[] alphas = new float[0];
	private bool fading = false;
	
	public bool isFading{
		get{ return fading; }
	}
	
	public void btnClicked(){
		OnDisable();
		widgets = GetComponentsInChildren<UIWidget>();
		alphas = new float[widgets.Length];
		for(int i = 0; i < widgets.Length; i++) alphas[i] = widgets[i].alpha;
		fading = true;
		StartCoroutine(fadeProc());
	}
	
	private IEnumerator fadeProc(){
		float period = time < 0 ? 1 : time;
		float preTime = 0;
		while(time < 0 || preTime < period){
			float multy = Mathf.Abs(1 - 2 * (preTime / period % 1));
			for(int i = 0; i < widgets.Length; i++) widgets[i].alpha = alphas[i] * multy;
			preTime += Time.deltaTime;
			yield return null;
		}
		restore();
	}
	
	public void OnDisable(){
		StopAllCoroutines();
		restore();
	}
	
	private void restore(){
		for(int i = 0; i < widgets.Length; i++){
			if(widgets[i]) widgets[i].alpha = alphas[i];
		}
		widgets = new UIWidget[0];
		fading = false;
	}
}
