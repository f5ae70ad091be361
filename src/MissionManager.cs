using UnityEngine;

/// <summary>
/// Counts the distance achievements reached this run; each one raises the score multiplier.
/// </summary>
public class MissionManager : MonoBehaviour
{
	public static MissionManager instance;
	
	public float multiplierPerAchievement = 1;
	
	[HideInInspector]
	public int achieveMentCount;
	
	void Awake()
	{
		instance = this;
	}
	
	public float getScoreMultiplier()
	{
		return 1 + achieveMentCount * multiplierPerAchievement;
	}
}
