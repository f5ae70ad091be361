using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes the coins put on the track; coin items unlocked by achievements now and then take a coin's place.
/// </summary>
public class CoinCreater : MonoBehaviour
{
	public static List<GameObject> unlockCoinList = new List<GameObject>();
	
	public GameObject coinPrefab;
	
	public float unlockProbability = 0.1f;
	
	public GameObject createCoin(Vector3 position, Quaternion rotation)
	{
		GameObject prefab = coinPrefab;
		if (unlockCoinList.Count > 0 && Random.value < unlockProbability)
			prefab = unlockCoinList[Random.Range(0, unlockCoinList.Count)];
		return Instantiate(prefab, position, rotation) as GameObject;
	}
}
