/*
 * Measures this run's distance from the player's movement in FixedUpdate and starts a boss round
 * each time it passes the next bossDistance mark. It also sums coins, power-up bonuses and
 * distance into the score. Saved totals and records live in PlayerPrefs: saveRecords folds the run
 * into them, while diamonds and the wave count are written as soon as they change.
 */
using UnityEngine;

/// <summary>
/// This run's coins, score, distance and counters, and the saved totals and records.
/// </summary>
public class DataManager : MonoBehaviour
{
	public static DataManager instance;
	
	public int coinScore = 10;
	public int powerUpScore = 50;
	
	// A boss round starts every bossDistance; its level and awards grow with the round.
	public float bossDistance = 1000;
	public int maxBossLevel = 3;
	public int bossCoinAward = 100;
	public int bossDiamondAward = 1;
	
	[HideInInspector]public int JumpTime;
	[HideInInspector]public int KillCount;
	[HideInInspector]public int ReliveTime;
	[HideInInspector]public int SpeedUptime;
	[HideInInspector]public int MagnetTime;
	[HideInInspector]public int DoubleCoinTime;
	[HideInInspector]public int DeathTime;
	[HideInInspector]public int RoundCount;
	[HideInInspector]public int DiamondCount;
	
	private int levelCoins;
	private int bonusScore;
	private float distance;
	private float nextBossDistance;
	private Vector3 prePosition;
	
	void Awake()
	{
		instance=this;
		// The first boss round comes at one bossDistance (1000 by default), the next at 2000, and
		// so on.
		nextBossDistance=bossDistance;
	}
	
	void FixedUpdate()
	{
		PlayerControllerHelper pcHelper=PlayerControllerHelper.instance;
		if(!pcHelper)
			return;
		// Only movement while the game is active counts, so a relive walk-back adds nothing.
		if(GameManager.instance.isGameActive())
			distance+=Vector3.Distance(pcHelper.transform.position,prePosition);
		// Updated even while the game is inactive; otherwise the whole move made meanwhile would
		// count on the next active step.
		prePosition=pcHelper.transform.position;
		
		// At most one round starts per step; each raises the mark by bossDistance and RoundCount
		// by one. Without a BossListener the mark is not moved.
		if(distance>=nextBossDistance&&BossListener.instance)
		{
			nextBossDistance+=bossDistance;
			RoundCount++;
			BossListener.instance.enterBossMode();
		}
	}
	
	public int BossLevel
	{
		// RoundCount 0 still gives level 1, and rounds past maxBossLevel stay at 3. With the
		// defaults, round 2 awards 200 coins and 2 diamonds.
		get{return Mathf.Clamp(RoundCount,1,maxBossLevel);}
	}
	
	public int BossCoinAward
	{
		get{return bossCoinAward*BossLevel;}
	}
	
	public int BossDiamondAward
	{
		get{return bossDiamondAward*BossLevel;}
	}
	
	public void addLevelCoins(int count)
	{
		if(PlayerPowerUpListener.instance&&PlayerPowerUpListener.instance.coinDouble)
			count*=2;
		levelCoins+=count;
	}
	
	public int getLevelCoins()
	{
		return levelCoins;
	}
	
	public int getDistance()
	{
		return (int)distance;
	}
	
	/// <summary>
	/// One point a unit run, coinScore a coin and powerUpScore a power-up; multiplied by the mission multiplier when asked.
	/// </summary>
	public int getScore(bool multiplied)
	{
		// Distance is cut to whole units before the sum: 512.7 units, 30 coins and one power-up
		// give 512 + 300 + 50 = 862.
		int score=(int)distance+levelCoins*coinScore+bonusScore;
		if(multiplied)
			score=(int)(score*MissionManager.instance.getScoreMultiplier());
		return score;
	}
	
	public void SpeedUp()
	{
		SpeedUptime++;
		bonusScore+=powerUpScore;
	}
	
	public void Magnet()
	{
		MagnetTime++;
		bonusScore+=powerUpScore;
	}
	
	public void DoubleCoin()
	{
		DoubleCoinTime++;
		bonusScore+=powerUpScore;
	}
	
	public void Invincible()
	{
		bonusScore+=powerUpScore;
	}
	
	public void addDiamond(int count)
	{
		DiamondCount+=count;
		// DiamondCount counts only this run, while the saved total grows at once.
		PlayerPrefs.SetInt("TotalDiamond",getTotalDiamond()+count);
		PlayerPrefs.Save();
	}
	
	public void addToTotalCoin(int count)
	{
		PlayerPrefs.SetInt("TotalCoins",getTotalCoins()+count);
		PlayerPrefs.Save();
	}
	
	public int WaveCount
	{
		get{return PlayerPrefs.GetInt("WaveCount",0);}
	}
	
	public void UseWave()
	{
		// With no wave left nothing changes. Otherwise the label is refreshed after the save, and
		// the sword is hidden once the last wave is used.
		if(WaveCount==0)
			return;
		PlayerPrefs.SetInt("WaveCount",WaveCount-1);
		PlayerPrefs.Save();
		if(strategyButtonListener.instance)
			strategyButtonListener.instance.UpdateLabel();
		if(WaveCount==0&&InSceneItemList.instance)
			InSceneItemList.instance.HideSword();
	}
	
	/// <summary>
	/// Adds this run to the totals and records; called once when the run is over for good.
	/// </summary>
	public void saveRecords()
	{
		// The high-score record uses the multiplied score.
		int score=getScore(true);
		PlayerPrefs.SetInt("PlayCount",getPlayCount()+1);
		PlayerPrefs.SetInt("TotalDistance",getTotalDistance()+getDistance());
		// This run's levelCoins go into TotalCoins here, apart from any addToTotalCoin call.
		PlayerPrefs.SetInt("TotalCoins",getTotalCoins()+levelCoins);
		PlayerPrefs.SetInt("HighScore",Mathf.Max(getHighScore(),score));
		PlayerPrefs.SetInt("FarthestDistance",Mathf.Max(getFarthestDistance(),getDistance()));
		PlayerPrefs.SetInt("MaxCoinCount",Mathf.Max(getMaxCoinCount(),levelCoins));
		PlayerPrefs.SetInt("MaxDiamondCount",Mathf.Max(getMaxDiamondCount(),DiamondCount));
		PlayerPrefs.Save();
	}
	
	public int getHighScore(){return PlayerPrefs.GetInt("HighScore",0);}
	public int getFarthestDistance(){return PlayerPrefs.GetInt("FarthestDistance",0);}
	public int getMaxCoinCount(){return PlayerPrefs.GetInt("MaxCoinCount",0);}
	public int getMaxDiamondCount(){return PlayerPrefs.GetInt("MaxDiamondCount",0);}
	public int getPlayCount(){return PlayerPrefs.GetInt("PlayCount",0);}
	public int getTotalDistance(){return PlayerPrefs.GetInt("TotalDistance",0);}
	public int getTotalCoins(){return PlayerPrefs.GetInt("TotalCoins",0);}
	public int getTotalDiamond(){return PlayerPrefs.GetInt("TotalDiamond",0);}
	
	public int getSelectedCharacter()
	{
		return PlayerPrefs.GetInt("SelectedCharacter",0);
	}
	
	public void setSelectedCharacter(int index)
	{
		PlayerPrefs.SetInt("SelectedCharacter",index);
		PlayerPrefs.Save();
	}
	
	public GameObject getCharacterPrefab(int index)
	{
		return StaticData.instance.getCharacterPrefab(index);
	}
}
