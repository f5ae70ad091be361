using UnityEngine;

/// <summary>
/// Level board of the hero shown: each skill's upgrade level, read from the keys PlayerPowerUpListener uses.
/// </summary>
public class levelDetermine : MonoBehaviour
{
	public string[] skillItems={"skill_speed0","skill_shield0","skill_magnet0"};
	public string refferKey="Character";
	public UILabel[] levelLabels;
	
	public static levelDetermine instance;
	
	void Awake()
	{
		instance=this;
	}
	
	public void bindCharacterIndex(int characterIndex)
	{
		for(int i=0;i<skillItems.Length;i++)
		{
			levelLabels[i].text=PlayerPrefs.GetInt(skillItems[i]+refferKey+characterIndex,0).ToString();
		}
	}
}
