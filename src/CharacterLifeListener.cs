using UnityEngine;

/// <summary>
/// The hero's lives this run: every life lost (a death) takes baseLife off maxLife.
/// </summary>
public class CharacterLifeListener : MonoBehaviour
{
	public static CharacterLifeListener instance;
	
	public int maxLife = 3;
	
	public int baseLife = 1;
	
	void Awake()
	{
		instance = this;
	}
	
	public int Life
	{
		get{return Mathf.Max(0, maxLife - DataManager.instance.DeathTime * baseLife);}
	}
}
