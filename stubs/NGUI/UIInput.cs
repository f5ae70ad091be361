// stand-in for NGUI's text input box; the host types into text and calls Submit
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string text = "";
	public bool selected;

	public void Submit()
	{
		gameObject.SendMessage("OnSubmit", SendMessageOptions.DontRequireReceiver);
	}
}
