// stand-in for NGUI's event listener: answers the OnClick/OnSubmit messages sent to its object with its delegates
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;
	public VoidDelegate onSubmit;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	void OnSubmit()
	{
		if (onSubmit != null) onSubmit(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l == null) l = go.AddComponent<UIEventListener>();
		return l;
	}
}
