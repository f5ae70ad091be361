using UnityEngine;

public class resurrectionPropListener : MonoBehaviour
{
	public string resurrectionKey="ResurrectionNumber";
	
	public static resurrectionPropListener instance;
	
	void Awake()
	{
		instance=this;
	}
	
	/// <summary>
	/// Spends one resurrection item; false when none is left or no life was lost (the run is on).
	/// </summary>
	public bool Relive()
	{
		int count=PlayerPrefs.GetInt(resurrectionKey,0);
		
		if(count<=0||GameManager.instance.isGameActive())
			return false;
		
		PlayerPrefs.SetInt(resurrectionKey,count-1);
		
		PlayerPrefs.Save();
		
		return true;
	}
}
