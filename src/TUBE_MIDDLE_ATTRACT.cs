using UnityEngine;

public class TUBE_MIDDLE_ATTRACT : MonoBehaviour
{
	//特殊的通道  此类使人物走向通道中央
	private PlayerControllerHelper pcHelper=null;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Fetched every frame because the instance may change; a null instance would throw here.
		pcHelper=PlayerControllerHelper.instance;
		
		// Has an effect only while Regression is true for this link.
		if(!pcHelper.Regression(GetComponent<PlatformLink>()))
			return;
		
		//通过isRegress判断是否倒车 如果不倒车 则正常向中间聚拢
		pcHelper.moveHorizontalByAcceleration(0);//横向加速度 此处传入0表示横向加速度清零（但不影响正常运动过程中传输的加速度信息）
		
		//横向移动将受控制 禁止
		pcHelper.CurrentPlatform.freezeHorMove=true;

	}
}
