using UnityEngine;

public class itemManager : MonoBehaviour
{
	/// <summary>
	/// The hero the character menus work on; set before a menu that reads it is opened.
	/// </summary>
	public static int characterId=0;
}
