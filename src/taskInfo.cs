/*
 * One day's task: its DailyTask type and award entries, with each method forwarding to the entries
 * by array position as goal index. The PlayerPrefs key "Achieve", type, "_", index marks a claimed
 * award, and deleteDailyAchieve removes these keys.
 */
using UnityEngine;
[System.Serializable]
public class taskInfo
{
	public DailyTask dt;
	
	public task_awardInfo[] aInfos;
	
	public void Achieve(DM_Listener DM_Listener)
	{
		for(int i=0;i<aInfos.Length;i++)
		{
			aInfos[i].Achieve(DM_Listener,dt,i);
		}
		
	}
	
	public void deleteDailyAchieve()
	{
		for(int i=0;i<aInfos.Length;i++)
		{
			PlayerPrefs.DeleteKey("Achieve"+(int)dt+"_"+i);
		}
	}
	
	public void loadAchieved()
	{
		for(int i=0;i<aInfos.Length;i++)
		{
			aInfos[i].loadAchieved(dt,i);
		}
	}
	
	public void AchieveTip(UISprite tipSprite,int taskIndex,GameObject g_Instance)
	{
		aInfos[taskIndex].AchieveTip(tipSprite,taskIndex,dt,g_Instance);
	}
	
	public void acceptAward(int taskIndex)
	{
		aInfos[taskIndex].acceptAward(taskIndex,dt);
	}
}
