using UnityEngine;

/// <summary>
/// Screen edges of the capture area, taken from two markers through the UI camera.
/// </summary>
public class UIViewSection : MonoBehaviour {
	public Transform leftTop;
	public Transform rightBottom;
	public Camera uiCamera;
	public static UIViewSection instance;
	
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Screen y of the bottom-right marker.
	/// </summary>
	public float getCollectScreenY(){
		return uiCamera.WorldToScreenPoint(rightBottom.position).y;
	}
	/// <summary>
	/// Screen x of the top-left marker.
	/// </summary>
	public float getCollectScreenX(){
		return uiCamera.WorldToScreenPoint(leftTop.position).x;
	}
}
