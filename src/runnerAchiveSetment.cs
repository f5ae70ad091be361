/*
 * Serializable distance achievement: Achieve returns true once, on the first call reaching
 * jurneyInneed, queues any unlock item for coin spawning, and saves the name in PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class runnerAchiveSetment {
    public float jurneyInneed;
    public string achieveName;
    public GameObject UnlockItem;
	
	private bool achieved;
	
	public bool Achieve(float jurney)
	{
		int achieveCount = MissionManager.instance.achieveMentCount;
		if(jurney < jurneyInneed || achieved)
		{
			return false;
		}
        if((UnlockItem != null))
        {
           CoinCreater.unlockCoinList.Add( UnlockItem);
        }
		// Either branch leaves achieved true, so later calls return false.
		string savedName = PlayerPrefs.GetString(achieveName);
		if(achieveName != savedName){
			PlayerPrefs.SetString(achieveName,achieveName);
		}else if(achieveName == savedName){
			this.achieved = true;
		}
		if(!this.achieved)
		{
			this.achieved = true;
		}
		return true;
	}
}
