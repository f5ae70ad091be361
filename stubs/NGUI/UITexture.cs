// stand-in for NGUI's texture widget
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
