/*
 * Revives the game on click only when the resurrection listener's Relive reports success.
 */
using UnityEngine;

public class RELIVEBUTTONLISTENER : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnClick(){
	if(!resurrectionPropListener.instance.Relive())
	{
		return;
	}
	GameManager.instance.gameRelive(true);
	}
}
