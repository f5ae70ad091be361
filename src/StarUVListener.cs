using UnityEngine;


public class StarUVListener : MonoBehaviour
{
	
	private float currentUV_Y=0;
	
	public float upRange=0.1f;
	// Use this for initialization
	void Start ()
	{
		

	}
	
	// Update is called once per frame
	void Update ()
	{
		// The offset grows by upRange every frame without wrapping, so the scroll speed depends on
		// frame rate.
		this.renderer.material.SetTextureOffset("_MainTex",new Vector2(0,currentUV_Y));

		currentUV_Y+=upRange;
	}
}
