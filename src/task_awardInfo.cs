/*
 * One goal with its coin reward. achieved latches to true once reachAchive succeeds, and
 * loadAchieved resets it from the claim key. AchieveTip hides the tip when not achieved and shows
 * it when claimed. When achieved but unclaimed it sends AhieveTipProc to g_Instance. acceptAward
 * pays the coins, calls FinishTask and writes the key.
 */
using UnityEngine;
[System.Serializable]
public class task_awardInfo
{
	
	public int coinAward;
	/// <summary>
	/// Private, so only the PlayerPrefs key carries progress between sessions; an unclaimed
	/// achievement is lost on reload.
	/// </summary>
	private bool achieved=false;
	public string discription;
	
	public void Achieve(DM_Listener dListener,DailyTask dt,int taskIndex)
	{
		if(achieved)
			return;
		
		achieved=dListener.reachAchive(dt,taskIndex);
	}
	
	public void loadAchieved(DailyTask dt,int taskIndex)
	{
		achieved=PlayerPrefs.HasKey("Achieve"+(int)dt+"_"+taskIndex);
	}
	public void AchieveTip(UISprite tipSprite,int taskIndex,DailyTask dt,GameObject g_Instance)
	{
		if(!achieved)
		{
			tipSprite.alpha=0;
			return;
		}
		
		string prefString="Achieve"+(int)dt+"_"+taskIndex;
		
		if(PlayerPrefs.HasKey(prefString))
		{
			tipSprite.alpha=1;
		}
		else
		{
			g_Instance.SendMessage("AhieveTipProc",tipSprite,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void acceptAward(int taskIndex,DailyTask dt)
	{
		DataManager.instance.addToTotalCoin(coinAward);
		
		//check mission statu
		
		GameTime_Listener.instance.FinishTask();
		
		PlayerPrefs.SetInt("Achieve"+(int)dt+"_"+taskIndex,1);
	}
}
