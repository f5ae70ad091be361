using UnityEngine;

public class ShopUIBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Leaving the shop resets the stored ResurrectionNumber to 1.
	/// </summary>
	void OnClick() {
		PlayerPrefs.SetInt ("ResurrectionNumber", 1);
	}
}
