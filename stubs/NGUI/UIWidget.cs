// stand-in for NGUI's widget base: a drawn element with its opacity
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
