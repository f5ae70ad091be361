/*
 * A one-shot tutorial trigger. When the player's collider enters, it shows the TrainUIManager
 * lesson that matches trainItem and destroys itself. If no TrainUIManager exists, it returns
 * before being destroyed, so it can fire on a later entry.
 */
using UnityEngine;

public class TrainBoxTrigger_Listener : MonoBehaviour
{
	public TrainItem trainItem=TrainItem.itemUp;
	
	private PlayerControllerHelper pcHelper
	{
		get{return PlayerControllerHelper.instance;}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(pcHelper==null||pcHelper.collider!=other)
			return;//不是人物碰撞
		
		if(TrainUIManager.instance==null)
			return;
		
		//触发guidar ui
		switch(trainItem)
		{
		case TrainItem.itemUp:
		{
			TrainUIManager.instance.JumpTeach();
			break;
		}
		case TrainItem.itemDown:
		{
			TrainUIManager.instance.SlideTeach();
			break;
		}
		case TrainItem.itemLeft:
		{
			TrainUIManager.instance.LeftSlotTeach();
			break;
		}
		case TrainItem.itemRight:
		{
			TrainUIManager.instance.RightSlotTeach();
			break;
		}
		}
		
		Destroy(gameObject);
	}
}
