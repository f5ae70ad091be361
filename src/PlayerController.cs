using UnityEngine;
using System.Collections;

/// <summary>
/// The hero's own actions: the jump values PlayerControllerHelper moves by, jumping, sliding and
/// the power-up effects carried on the hero.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public static PlayerController instance;
	
	public float gravity=-20;
	
	public float jumpHeight=2;
	
	public float slideTime=0.8f;
	
	// The collider keeps this share of its height while sliding.
	public float slideHeightKey=0.5f;
	
	public GameObject magnetEffect;
	
	public GameObject shieldEffect;
	
	public GameObject speedUpEffect;
	
	private bool isSliding;
	
	private PlayerControllerHelper pcHelper;
	
	private PlayerAnimation pAnimation;
	
	private BoxCollider box;
	
	private Vector3 boxSize;
	
	private Vector3 boxCenter;
	
	public bool IsSliding
	{
		get{return isSliding;}
	}
	
	void Awake()
	{
		if(!instance)
			instance=this;
	}
	
	void Start()
	{
		pcHelper=GetComponent<PlayerControllerHelper>();
		pAnimation=GetComponent<PlayerAnimation>();
		box=GetComponent<BoxCollider>();
		boxSize=box.size;
		boxCenter=box.center;
	}
	
	/// <summary>
	/// A bounce throws the hero high and near (jump triggers); otherwise an ordinary jump the player asked for.
	/// </summary>
	public void jump(bool bounce)
	{
		slideBreak();
		if(bounce)
		{
			pcHelper.SendMessage("bounceUp",true);
			return;
		}
		if(pcHelper.IsJumping)
			return;
		DataManager.instance.JumpTime++;
		pcHelper.ExecuteJump();
	}
	
	/// <summary>
	/// In the air it only speeds up the fall; on the ground the collider is lowered for slideTime.
	/// </summary>
	public void slide()
	{
		if(pcHelper.IsJumping)
		{
			pcHelper.slideDown=true;
			return;
		}
		if(isSliding)
			return;
		StartCoroutine(slideProc());
	}
	
	IEnumerator slideProc()
	{
		isSliding=true;
		pAnimation.slide();
		box.size=new Vector3(boxSize.x,boxSize.y*slideHeightKey,boxSize.z);
		box.center=boxCenter-Vector3.up*boxSize.y*(1-slideHeightKey)/2;
		float preTime=0;
		while(preTime<slideTime)
		{
			// Counted only while the helper runs, so a pause holds the slide.
			while(!pcHelper.enabled)
				yield return null;
			preTime+=Time.fixedDeltaTime;
			yield return null;
		}
		slideBreak();
	}
	
	public void slideBreak()
	{
		if(!isSliding)
			return;
		StopAllCoroutines();
		isSliding=false;
		box.size=boxSize;
		box.center=boxCenter;
		if(!pcHelper.IsJumping)
			pAnimation.run();
	}
	
	public void activatePowerUp(PowerUpTypes pTypes,bool active)
	{
		switch(pTypes)
		{
		case PowerUpTypes.CoinMagnet:
			magnetEffect.SetActive(active);
			break;
		case PowerUpTypes.Invincibility:
			shieldEffect.SetActive(active);
			break;
		case PowerUpTypes.SpeedIncrease:
			speedUpEffect.SetActive(active);
			break;
		}
	}
}
