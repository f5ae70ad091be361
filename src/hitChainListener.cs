using UnityEngine;

/// <summary>
/// Shows a number on the digit sprites among its children (named by the digit), and hands itself
/// to originalUIHint under the key it is shown with.
/// </summary>
public class hitChainListener : MonoBehaviour {
	protected UISprite[] digits;
	
	protected void Start(){
		digits = GetComponentsInChildren<UISprite>();
		for(int i = 0; i < digits.Length; i++) digits[i].gameObject.SetActive(false);
	}
	
	protected void showChainCount_Left(int count, string key){
		showChainCount(count, 0, key);
	}
	
	protected void showChainCount_Center(int count, string key){
		showChainCount(count, (digits.Length - count.ToString().Length) / 2, key);
	}
	
	private void showChainCount(int count, int offset, string key){
		string strs = count.ToString();
		for(int i = 0; i < digits.Length; i++){
			int j = i - offset;
			bool show = j >= 0 && j < strs.Length;
			digits[i].gameObject.SetActive(show);
			if(show) digits[i].spriteName = strs[j].ToString();
		}
		originalUIHint.getMyUIHint().setHint(key, transform);
	}
}
