/*
 * A test toggle. Clicking it sets eType to Test, forwards the click to startButton and disables
 * its own collider. From then on, once the camera has started, it re-activates the speed-increase
 * power-up whenever it is not active, keeping it permanently on.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
	public GameObject startButton;
	
	public ExecuteType eType;
	
	UIWidget uiWidget;
	
	// Use this for initialization
	void Start ()
	{
		uiWidget=GetComponent<UIWidget>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(eType==ExecuteType.Normal)
			return;
		
		if(!CameraController.instance.isCameraStart)
		{
			return;
		}
		
		if(!PlayerPowerUpListener.instance.isSpeedingUp)
		{
			GameManager.instance.activatePowerUp(PowerUpTypes.SpeedIncrease,true);
		}
	}
	
	void OnClick()
	{
		eType=ExecuteType.Test;
		
		startButton.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
		
		collider.enabled=false;
	}
}
