/*
 * Fills one task row from the current task info at taskIndex and hands the finish icon to that
 * info's AchieveTip. A coroutine here waits for the multyTransformConfig to settle, fades the tip
 * in, lets its fade manager finish and then claims the task's coin award.
 */
using UnityEngine;
using System.Collections;

public class PanelTask_Listener : PurchaseButton {

	public int taskIndex;
	public UILabel taskContent;
	public UILabel coinAward;
	public UISprite FinishIcon;

	public multyTransformConfig mtConfig;
	public void RenderItem(){
		// Called before reading currentTaskInfo so the entry at taskIndex can be read.
		DM_Listener.instance.checkCTInfoNull();
		taskInfo info = DM_Listener.currentTaskInfo;
		taskContent.text = info.aInfos[taskIndex].discription;
		coinAward.text = info.aInfos[taskIndex].coinAward.ToString();
		info.AchieveTip(FinishIcon,taskIndex,gameObject);
	}
	private IEnumerator AhieveTipProc(UISprite tipSprite){
		tipSprite.alpha = 0.0f;
		while(mtConfig.needWait){
			yield return null;
		}
		while(tipSprite.alpha < 1.0f){
			tipSprite.alpha += 0.1f;
			yield return null;
		}
		UIFadeManager uifManager = tipSprite.GetComponent<UIFadeManager>();
		if(uifManager){
			uifManager.btnClicked();
			while(uifManager.isFading){
				yield return null;
			}
		}
		// Claimed only after the fade-in and any button fade have finished.
		DM_Listener.currentTaskInfo.acceptAward(taskIndex);
	}
}
