// stand-in for NGUI's sprite widget; a sprite's art is the texture registered in Resources as "Sprites/<name>"
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName;
	float mFill = 1f;

	public float fillAmount
	{
		get { return mFill; }
		set { mFill = Mathf.Clamp01(value); }
	}

	public void MakePixelPerfect()
	{
		Texture art = Resources.Load("Sprites/" + spriteName) as Texture;
		if (art) transform.localScale = new Vector3(art.width, art.height, 1f);
	}
}
