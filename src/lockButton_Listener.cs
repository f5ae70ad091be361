using UnityEngine;

/// <summary>
/// The lock over a locked hero passes its click on to the button that solves the lock.
/// </summary>
public class lockButton_Listener : MonoBehaviour {
	public static GameObject linkingButton;
	
	void OnClick(){
		if(linkingButton) linkingButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
