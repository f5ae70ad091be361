using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps each hero's bought props in buying order, saved in PlayerPrefs under dataKey + the hero id
/// as names joined by ','.
/// </summary>
public class foreverDataSaver : MonoBehaviour
{
	public string dataKey="foreverData";
	
	private static foreverDataSaver instance;
	
	public static foreverDataSaver getMyDataSaver()
	{
		return instance;
	}
	
	void Awake()
	{
		instance=this;
	}
	
	public List<string> getDataList(string characterID)
	{
		string saved=PlayerPrefs.GetString(dataKey+characterID,string.Empty);
		return new List<string>(saved.Split(new char[]{','},System.StringSplitOptions.RemoveEmptyEntries));
	}
	
	public string getPureValue(int index,string characterID)
	{
		return getDataList(characterID)[index];
	}
	
	public void deletePureData(string refferName,string characterID)
	{
		List<string> dataList=getDataList(characterID);
		dataList.Remove(refferName);
		PlayerPrefs.SetString(dataKey+characterID,string.Join(",",dataList.ToArray()));
		PlayerPrefs.Save();
	}
}
