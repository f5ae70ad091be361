using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Once started, puts a row of coins on each piece ahead of the player, in one of the three lanes.
/// </summary>
public class ThreeLine_CoinPut : MonoBehaviour
{
	public static ThreeLine_CoinPut instance;
	
	public CoinCreater coinCreater;
	
	// A coin on every coinGap-th guide point, coinHeight above the ground.
	public int coinGap = 2;
	
	public float coinHeight = 0.5f;
	
	private List<PlatformLink> filledLinks = new List<PlatformLink>();
	
	void Awake()
	{
		instance = this;
	}
	
	public void StartAIInvoke()
	{
		StopAllCoroutines();
		StartCoroutine(putProc());
	}
	
	IEnumerator putProc()
	{
		while (true)
		{
			PlatformLink pLink = PlayerControllerHelper.instance ? PlayerControllerHelper.instance.CurrentPlatform : null;
			if (pLink && pLink.exitLinks.Length != 0 && !filledLinks.Contains(pLink.exitLinks[0]))
			{
				filledLinks.Add(pLink.exitLinks[0]);
				putCoins(pLink.exitLinks[0]);
			}
			yield return null;
		}
	}
	
	void putCoins(PlatformLink pLink)
	{
		// Lane offsets as in the player's lane change: 0, -MaxRange or MaxRange along the guide's right.
		float horMove = (Random.Range(0, 3) - 1) * PlayerControllerHelper.instance.MaxRange;
		for (int i = 0; i < pLink.walkGuidarPoints.Count; i += coinGap)
		{
			Transform point = pLink.walkGuidarPoints[i];
			Vector3 position = point.position - horMove * point.right + point.forward * coinHeight;
			GameObject coin = coinCreater.createCoin(position, Quaternion.LookRotation(point.up, point.forward));
			coin.transform.parent = pLink.transform;
		}
	}
}
