/*
 * Keeps track of a rotating set of daily tasks and checks the current one's goals every frame. On
 * the first run StartTask saves day 0 and the given time. On later runs a coroutine counts how
 * many updateHour periods have passed since the saved time and clears the saved achievements of
 * each day it moves into. It then stores the new day and a reference time moved forward by those
 * periods. setTask picks the taskInfo for the day, wrapping by tInfos.Length, and Update lets it
 * test its goals, which call back into reachAchive against DataManager counters.
 */
using UnityEngine;
using System;
using System.Collections;

public class DM_Listener : MonoBehaviour
{
	
	//需要自身对象的变量
	
	private DataManager dtManager;
	
	/// <summary>
	/// Indexed by day modulo its length, so with 14 entries day 14 maps back to entry 0; it must
	/// not be empty, since the integer modulo would divide by zero.
	/// </summary>
	public taskInfo []tInfos;
	
	/// <summary>
	/// Static, so it is shared across scenes. It stays null until setTask runs, and Update does
	/// nothing while it is null.
	/// </summary>
	public static taskInfo currentTaskInfo=null;
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one other code reaches.
	/// </summary>
	public static DM_Listener instance=null;
	
	/// <summary>
	/// True from the start of startTaskProc until it has saved the new day, which can span several
	/// frames; read through isTimeLocking.
	/// </summary>
	private bool timeLock=false;
	
	/// <summary>
	/// Length of one task period in hours; both the catch-up loop and the saved reference time step
	/// by this amount.
	/// </summary>
	public int updateHour=24;
	
	void Awake()
	{
		instance=this;
	}
	// Use this for initialization
	void Start ()
	{
		// reachAchive reads every goal value from this DataManager, so goal checks depend on it
		// being set here.
		dtManager=DataManager.instance;
	}
	public void StartTask(DateTime dt)
	{
		if(!PlayerPrefs.HasKey("TaskDay"))
		{
			PlayerPrefs.SetInt("TaskDay",0);
			
			setTask(0);
			
			// Stored with DateTime.ToString and read back with Convert.ToDateTime, so both sides
			// use the current culture's date format.
			PlayerPrefs.SetString("FirstPlayTime",dt.ToString());
		}
		else
		{
			string fPlayTime=PlayerPrefs.GetString("FirstPlayTime");
			
			DateTime iniTime=Convert.ToDateTime(fPlayTime);
			
			// Later runs catch up in a coroutine instead of inline, so the new task is only
			// selected when that coroutine finishes.
			StartCoroutine(startTaskProc(dt,iniTime));
		}
	}
	
	public bool isTimeLocking
	{
		get
		{
			return timeLock;
		}
	}
	
	
	/// <summary>
	/// Each loop pass advances one day and pushes limitMin one more period past savedTime, for as
	/// long as LoginAwardList.OverTime(dt, limitMin) returns true. With updateHour 24, if the check
	/// holds at saved+24 and saved+48 but not at saved+72, taskDay rises by 2 and the saved time
	/// becomes saved+48.
	/// </summary>
	IEnumerator startTaskProc(DateTime dt,DateTime savedTime)
	{
		timeLock=true;
		
		int hoursAhead=updateHour;
		
		DateTime limitMin=savedTime.AddHours(hoursAhead);
		
		int taskDay=PlayerPrefs.GetInt("TaskDay");
		
		while(LoginAwardList.OverTime(dt,limitMin))
		{
			taskDay++;
			
			deleteTaskAchieveNote(taskDay);
			
			hoursAhead+=updateHour;
			
			limitMin=savedTime.AddHours(hoursAhead);
			// One day per frame, so isTimeLocking stays true across as many frames as days
			// skipped.
			yield return null;
		}
		
		PlayerPrefs.SetInt("TaskDay",taskDay);
		// The reference time moves on by the periods passed, so a partly elapsed period is kept.
		PlayerPrefs.SetString("FirstPlayTime",limitMin.AddHours(-updateHour).ToString());
		// Loading after the deletions means the days just cleared start with no achieved goals.
		setTask(taskDay);
		
		timeLock=false;
	}
	
	public void deleteTaskAchieveNote(int day)
	{
		day%=tInfos.Length;
		
		tInfos[day].deleteDailyAchieve();
	}
	
	/// <summary>
	/// Lazy fallback: when no task is selected yet, it selects the one for the saved TaskDay, or
	/// day 0 if none is saved.
	/// </summary>
	public void checkCTInfoNull()
	{
		if(currentTaskInfo!=null)return;
		
		int taskDay=PlayerPrefs.GetInt("TaskDay",0);
		
		setTask(taskDay);
	}
	
	public void setTask(int day)
	{
		day%=tInfos.Length;
		
		currentTaskInfo=tInfos[day];
		
		// Restores each goal's achieved flag from PlayerPrefs, so a claimed award stays marked
		// after reselecting the day.
		currentTaskInfo.loadAchieved();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(currentTaskInfo==null)
			return;
		
		// Passes this listener so each award entry can evaluate its own goal through reachAchive.
		currentTaskInfo.Achieve(this);
	}
	
	/// <summary>
	/// Maps a task type and goal index 0 to 2 onto a condition over the current run's DataManager
	/// values. Any other index or type falls through to false. For example, DM003 goal 0 needs a
	/// distance of at least 500 while collecting zero level coins.
	/// </summary>
	public bool reachAchive(DailyTask dt,int taskIndex)
	{
		switch(dt)
		{
		case DailyTask.DM001:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.getDistance()>=1000;
			case 1:
				return dtManager.getLevelCoins()>=50;
			case 2:
				return dtManager.getScore(true)>=3500;
			}
			break;
		}
		case DailyTask.DM002:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.getDistance()>=1000;
			case 1:
				return dtManager.getLevelCoins()>=1500;
			case 2:
				return dtManager.getScore(true)>=15000;
			}
			break;
		}
		case DailyTask.DM003:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.getDistance()>=500&&dtManager.getLevelCoins()==0;
			case 1:
				return dtManager.getScore(true)>=30000;
			case 2:
				return dtManager.getDistance()>=1500&&dtManager.getLevelCoins()==0;
			}
			break;
		}
		case DailyTask.DM004:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.getDistance()>=3000;
			case 1:
				return dtManager.getLevelCoins()>=250;
			case 2:
				return dtManager.ReliveTime>=1;
			}
			break;
		}
		case DailyTask.DM005:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.getLevelCoins()>=1000;
			case 1:
				return dtManager.getDistance()>=6000;
			case 2:
				return dtManager.SpeedUptime>=1;
			}
			break;
		}
		case DailyTask.DM006:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.getLevelCoins()==0 && dtManager.ReliveTime==0;
			case 1:
				return dtManager.JumpTime>=20;
			case 2:
				return dtManager.getDistance()>=10000;
			}
			break;
		}
		case DailyTask.DM007:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.getDistance()>=80000;
			case 1:
				return dtManager.getLevelCoins()>=25000;
			case 2:
				return dtManager.SpeedUptime>=2;
			}
			break;
		}
		case DailyTask.DM008:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.JumpTime>=20;
			case 1:
				return dtManager.KillCount>=5;
			case 2:
				return dtManager.MagnetTime>=1;
			}
			break;
		}
		case DailyTask.DM009:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.getDistance()>=10000;
			case 1:
				return dtManager.ReliveTime>=1;
			case 2:
				return dtManager.KillCount>=10;
			}
			break;
		}
		case DailyTask.DM010:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.getDistance()>=3000&&dtManager.getLevelCoins()==0;
			case 1:
				return dtManager.getScore(true)>=50000;
			case 2:
				return dtManager.DoubleCoinTime>=1;
			}
			break;
		}
		case DailyTask.DM011:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.getDistance()>=3000;
			case 1:
				return dtManager.getLevelCoins()>=250;
			case 2:
				return dtManager.DeathTime>=2;
			}
			break;
		}
		case DailyTask.DM012:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.JumpTime>=50;
			case 1:
				return dtManager.getDistance()>=6000;
			case 2:
				return dtManager.SpeedUptime>=1;
			}
			break;
		}
		case DailyTask.DM013:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.getLevelCoins()==0&&dtManager.getDistance()>=5000;
			case 1:
				return dtManager.KillCount>=25;
			case 2:
				return dtManager.getDistance()>=20000;
			}
			break;
		}
		case DailyTask.DM014:
		{
			switch(taskIndex)
			{
			case 0:
				return dtManager.MagnetTime>=1;
			case 1:
				return dtManager.getLevelCoins()>=1000;
			case 2:
				return dtManager.ReliveTime>=2;
			}
			break;
		}
		}
		
		return false;
	}
}
