using UnityEngine;
using System.Collections;

/// <summary>
/// Counts and spends wave strategies. The label shows DataManager's wave count, and a click fades
/// the button, uses a wave and spawns the effect.
/// </summary>
public class strategyButtonListener : PurchaseButton {
	public UILabel countLabel;
	public GameObject strategyEffect;
	
	public static strategyButtonListener instance;
	
	protected void Awake () {
		instance = this;
		countLabel.text = DataManager.instance.WaveCount.ToString();
	}
	
	private IEnumerator OnClick () {
		UIFadeManager uifManager = GetComponent<UIFadeManager>();
		if (uifManager) {
			uifManager.btnClicked ();
			while(!uifManager.isFading) yield return null;
		}
		
		// Reached once the fade has begun, or at once when there is no fade manager.
		DataManager.instance.UseWave ();
		Instantiate(strategyEffect);
	}
	
	public void UpdateLabel(){
		countLabel.text = DataManager.instance.WaveCount.ToString();
	}
}
