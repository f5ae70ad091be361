/*
 * Drives two volume bars from mouse or touch. While the button is held, each frame maps the
 * pointer to world space and, for whichever bar it is over, sets the bar's fill to the pointer's
 * horizontal fraction across it. The new value is saved to PlayerPrefs. Start restores both bars,
 * defaulting to half.
 */
using UnityEngine;
using System.Collections;

public class SlideControl : MonoBehaviour {

	public UISprite Volme_02;
	public UISprite Volme_02_2;
	
	public GameObject left;
	private float leftpos;
	public GameObject right;
	private float rightpos;

	private float beganx = 0;
	private float begany;
	private Vector3 began;
	
	private Vector3 viewportPoint;
	private bool needWait;
	// Use this for initialization
	void Start () {
		Volme_02.fillAmount = PlayerPrefs.GetFloat("SetMusic01", 0.5f);
		Volme_02_2.fillAmount = PlayerPrefs.GetFloat("SetMusic02", 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton(0)){
				// Dividing by screen size gives a 0–1 viewport point for ViewportToWorldPoint on
				// this object's camera.
				viewportPoint = new Vector3(Input.mousePosition.x / Screen.width,
					                Input.mousePosition.y / Screen.height,
				                    0);
			Vector3 curPos = camera.ViewportToWorldPoint(new Vector3(viewportPoint.x, viewportPoint.y, 0));
			// Both bars are tried every frame; only the one whose collider contains the point
			// changes.
			setMusic(Volme_02,curPos,"SetMusic01");	
			setMusic(Volme_02_2,curPos,"SetMusic02");
		}
	}
	
	public bool contains(Vector3 world,UISprite setter){
		 // Strict comparisons, so a point exactly on a collider edge counts as outside.
		 bool insideX = world.x < setter.collider.bounds.max.x && world.x > setter.collider.bounds.min.x;
		bool insideY = world.y < setter.collider.bounds.max.y && world.y > setter.collider.bounds.min.y;
        return insideX && insideY;
	}
	
	public void setMusic(UISprite setter,Vector3 world,string param){
		world.z = setter.transform.position.z;// 保证点与 UISprite在同一深度但不能改变水平距离
		if(!contains(world,setter)){
			return;
		}
		float nowLen = world.x - setter.collider.bounds.min.x;
		float total = setter.collider.bounds.size.x;
		// Fill is the distance from the collider's left edge over its width: with min.x -1 and
		// width 2, x 0.5 gives 0.75.
		setter.fillAmount = nowLen / total;
		PlayerPrefs.SetFloat(param,setter.fillAmount);
	}

	private IEnumerator setQuality(UISprite setter,Vector3 world,string param){
			world.z = setter.transform.position.z;// 保证点与 UISprite在同一深度但不能改变水平距离
		if(!contains(world,setter) || needWait){
			yield break;
		}
		needWait = true;
		float nowLen = world.x - setter.collider.bounds.min.x;
		float total = setter.collider.bounds.size.x;
		float value = nowLen / total;
		float targetAmount = 0;
		// Snaps the fraction to three levels: up to 0.25 gives 0, below 0.75 gives 0.5 and
		// anything else gives 1, so 0.3 becomes 0.5.
		if(value <= 0.25f){
			targetAmount = 0;
		}else if(value > 0.25f && value < 0.75f){
			targetAmount = 0.5f;
		}else{
			targetAmount = 1;
		}
		setter.fillAmount = targetAmount;
		PlayerPrefs.SetFloat(param,targetAmount);
		needWait = false;
	}
}
