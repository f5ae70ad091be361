using UnityEngine;
using System.Collections;

/// <summary>
/// A bought prop's slot in the run: its count is saved per hero under the first frame name +
/// refferKey + the hero id; a click uses one, and the last one used frees the slot.
/// </summary>
public class InSceneItemUse : PurchaseButton
{
	public delegate void UseEvent();
	
	/// <summary>
	/// Before use: may enable or disable usage.
	/// </summary>
	public UseEvent ebuClick;
	/// <summary>
	/// After use: does what the prop does.
	/// </summary>
	public UseEvent eauClick;
	
	public UILabel countLabel;
	public string refferKey="propCount";
	public float disableAlpha=0.5f;
	
	[HideInInspector]
	public int count;
	
	private bool usable=true;
	
	private string countKey
	{
		get{return animSeriaze[0]+refferKey+DataManager.instance.getSelectedCharacter();}
	}
	
	protected void Awake()
	{
		count=PlayerPrefs.GetInt(countKey,0);
		countLabel.text=count.ToString();
	}
	
	public void EnableUsage()
	{
		usable=true;
		uiTexture.alpha=1;
	}
	
	public void DisableUsage()
	{
		usable=false;
		uiTexture.alpha=disableAlpha;
	}
	
	protected IEnumerator OnClick()
	{
		if(ebuClick!=null)
			ebuClick();
		if(!usable)
			yield break;
		
		count--;
		PlayerPrefs.SetInt(countKey,count);
		countLabel.text=count.ToString();
		
		UIFadeManager uifManager=GetComponent<UIFadeManager>();
		if(uifManager)
		{
			uifManager.btnClicked();
			while(uifManager.isFading)
				yield return null;
		}
		else
			yield return null;
		
		if(eauClick!=null)
			eauClick();
		
		if(count==0)
			InSceneItemList.instance.deleteProp(animSeriaze[0]);
	}
}
