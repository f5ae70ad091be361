using UnityEngine;

/// <summary>
/// The gift menu's buy button: asks the billing service for the gift's product.
/// </summary>
public class GIFTRECEPT : MonoBehaviour {
	public static string productId = string.Empty;
	
	void OnClick(){
		GamePillingListener.instance.Purchase(productId);
	}
}
