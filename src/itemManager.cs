using UnityEngine;
using System.Collections.Generic;

public class itemManager : MonoBehaviour
{
	/// <summary>
	/// The hero the character menus work on; set before a menu that reads it is opened.
	/// </summary>
	public static int characterId=0;
	
	public addButtonListener[] propButtons;
	
	/// <summary>
	/// Shows the hero's bought props in the slots in buying order; the slots left over show empty.
	/// </summary>
	void Start()
	{
		List<string> props=foreverDataSaver.getMyDataSaver().getDataList(characterId.ToString());
		for(int i=0;i<propButtons.Length;i++)
			propButtons[i].setAnimInfo(i<props.Count?props[i]:string.Empty,characterId);
	}
}
