using UnityEngine;

public class killCountListener : MonoBehaviour {
	private UILabel killCountLabel;
	
	// Use this for initialization
	void Start () {
		killCountLabel = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!DataManager.instance) return;
		// Rewrites the label every frame; skipped until DataManager exists.
		killCountLabel.text = DataManager.instance.KillCount.ToString();
	}
}
