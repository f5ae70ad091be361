using UnityEngine;

/// <summary>
/// The heroes: their prefabs and titles; a title renamed on the name card is loaded back from PlayerPrefs.
/// </summary>
public class StaticData : MonoBehaviour
{
	public static StaticData instance;
	
	public GameObject[] characterPrefab;
	
	public string[] characterTitle;
	
	void Awake()
	{
		instance = this;
		for (int i = 0; i < characterTitle.Length; i++)
		{
			string saved = PlayerPrefs.GetString("CharacterName" + i.ToString(), "");
			if (saved != "")
				characterTitle[i] = WWW.UnEscapeURL(saved);
		}
	}
	
	public int characterCount
	{
		get{return characterPrefab.Length;}
	}
	
	public GameObject getCharacterPrefab(int index)
	{
		return characterPrefab[index];
	}
	
	public string getCharacterTitle(int index)
	{
		return characterTitle[index];
	}
	
	public void setTitle(int index, string title)
	{
		characterTitle[index] = title;
	}
}
