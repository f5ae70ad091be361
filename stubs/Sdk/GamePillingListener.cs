// stand-in for the billing service: every purchase answers unpaid and nothing is credited
using System;
using UnityEngine;

public class GamePillingListener : MonoBehaviour
{
	public static GamePillingListener instance;

	void Awake()
	{
		instance = this;
	}

	public void Purchase(string productId)
	{
		Console.WriteLine("billing: " + productId + " unpaid");
	}
}
