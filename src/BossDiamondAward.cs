using UnityEngine;

/// <summary>
/// Shows the boss diamond reward from DataManager every frame.
/// </summary>
public class BossDiamondAward : hitChainListener
{
	private int awardDiamondCount;
	
	private void Awake()
	{
	}
	
	// Use this for initialization
	new protected void Start ()
	{
		base.Start();
		
		awardDiamondCount=DataManager.instance.BossDiamondAward;
	}
	
	// Update is called once per frame
	private void Update () 
	{	
		showChainCount_Left(awardDiamondCount,"BossDiamond");
	}
}
