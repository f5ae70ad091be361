using UnityEngine;

/// <summary>
/// A coin on the track, taken when the player runs into it or the magnet reaches it.
/// </summary>
public class CoinObject : MonoBehaviour
{
	private bool collected;
	
	void OnTriggerEnter(Collider other)
	{
		if (PlayerControllerHelper.instance && other == PlayerControllerHelper.instance.collider)
			collectCoin();
	}
	
	/// <summary>
	/// Counts once (DataManager doubles it while double coins run) and starts the coin counter's animation.
	/// </summary>
	public void collectCoin()
	{
		if (collected)
			return;
		collected = true;
		DataManager.instance.addLevelCoins(1);
		// Each coin fills the skill gauge; a coin item (one with children) by the red amount.
		if (BattlePropBlood.instance)
			BattlePropBlood.instance.updateValue(transform.childCount == 0 ? BattlePropBlood.instance.YellowCoin : BattlePropBlood.instance.RedCoin);
		MoneyCountEvent mcEvent = FindObjectOfType(typeof(MoneyCountEvent)) as MoneyCountEvent;
		if (mcEvent)
			mcEvent.addCoin(transform);
		Destroy(gameObject);
	}
}
