using UnityEngine;

/// <summary>
/// Starts the daily tasks on the network time, raises the task level when a day's awards are all
/// claimed, and names the game over title.
/// </summary>
public class GameTime_Listener : MonoBehaviour
{
	public TaskLevelCS taskLevel;
	
	public string gameOverName="GameOver";
	public string newRecordName="NewRecord";
	
	public static GameTime_Listener instance;
	
	void Awake()
	{
		instance=this;
	}
	
	void Start()
	{
		DM_Listener.instance.StartTask(GetComponent<BaiduTimeGetter>().BaiduTime());
	}
	
	/// <summary>
	/// Called as an award is claimed, before its key is saved, so that award counts as claimed here.
	/// </summary>
	public void FinishTask()
	{
		taskInfo info=DM_Listener.currentTaskInfo;
		int claimed=1;
		for(int i=0;i<info.aInfos.Length;i++)
		{
			if(PlayerPrefs.HasKey("Achieve"+(int)info.dt+"_"+i))
				claimed++;
		}
		if(claimed==info.aInfos.Length)
			taskLevel.FinishTask();
	}
	
	/// <summary>
	/// Records are saved before the score screen, so a run that set the high score equals it.
	/// </summary>
	public string getGameOverName()
	{
		int score=DataManager.instance.getScore(true);
		if(score>0&&score>=DataManager.instance.getHighScore())
			return newRecordName;
		return gameOverName;
	}
}
