using UnityEngine;

/// <summary>
/// Shows the boss coin reward from DataManager every frame.
/// </summary>
public class BossCoinAward : hitChainListener
{
	private int awardCoinCount;
	
	private void Awake()
	{
	}
	
	// Use this for initialization
	new protected void Start ()
	{
		base.Start();
		
		awardCoinCount=DataManager.instance.BossCoinAward;
	}
	
	// Update is called once per frame
	private void Update () 
	{	
		showChainCount_Left(awardCoinCount,"BossCoin");
	}
}
