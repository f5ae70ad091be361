using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the last relive getter the player passed; on relive it walks the player back from that
/// getter's node to the safe point it computed (without one, the pit's or the ground piece's relive
/// point is used), then lets the run go on with the HUD back and raises rEvent.
/// </summary>
public class CharacterReliveListener : MonoBehaviour
{
	public delegate void ReliveEvent();
	
	public event ReliveEvent rEvent;
	
	public static CharacterReliveListener instance;
	
	private RelivePointGetter rpGetter;
	
	public RelivePointGetter currentRpGetter
	{
		get{return rpGetter;}
	}
	
	void Awake()
	{
		instance=this;
	}
	
	public void setReliveInfo(RelivePointGetter getter)
	{
		rpGetter=getter;
	}
	
	public void Relive()
	{
		StartCoroutine(reliveProc());
	}
	
	IEnumerator reliveProc()
	{
		PlayerControllerHelper pcHelper=PlayerControllerHelper.instance;
		
		PlatformLink pLink=rpGetter?rpGetter.transform.root.GetComponent<PlatformLink>():null;
		
		if(pLink)
		{
			// The walk back starts at the getter's own node, also after a fall left no platform.
			pLink.setStartIndex(pLink.walkGuidarPoints[rpGetter.reliveIndex]);
			
			pcHelper.SetPlatform(pLink);
			
			PlatformLink.currentPrePlatform=RelivePointGetter.preConnectLink(pLink);
			
			rpGetter.GoBack();
			
			while(rpGetter&&rpGetter.isGoing)
				yield return null;
		}
		else if(DeathTrigger.dTrigger)
		{
			DeathTrigger.dTrigger.Relive();
			
			DeathTrigger.dTrigger=null;
		}
		else if(RELIVEPOINTLISTENER.instance)
			RELIVEPOINTLISTENER.instance.Relive();
		
		GameManager.instance.gameRelive(true);
		
		if(rEvent!=null)
			rEvent();
	}
}
