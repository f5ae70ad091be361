using UnityEngine;

/// <summary>
/// Distance achievements of the run: each one reached is saved, unlocks its coin item and raises the score multiplier.
/// </summary>
public class RUNNNERACHIEVEMENTS : MonoBehaviour
{
	public static RUNNNERACHIEVEMENTS instance;
	
	public runnerAchiveSetment[] achievements = new runnerAchiveSetment[0];
	
	void Awake()
	{
		instance = this;
	}
	
	public float SumJurney
	{
		get{return DataManager.instance.getDistance();}
	}
	
	void Update()
	{
		if (!GameManager.instance.isGameActive())
			return;
		for (int i = 0; i < achievements.Length; i++)
		{
			if (achievements[i].Achieve(SumJurney))
			{
				MissionManager.instance.achieveMentCount++;
				PlayerPrefs.Save();
			}
		}
	}
}
