/*
 * Chooses the next platform link while boss mode is on. getTargetLink hands out the entrance once
 * and then the playing platform. On the first call for the playing platform it spawns the boss and
 * binds it to the next platform added to PlatformLink.linkList. After exitBossMode it returns the
 * exit once, and otherwise null. lateLayBAPrefab waits for that exit and then calls in the
 * Boss_BeatOut menu.
 */
using UnityEngine;
using System.Collections;

public class BossListener : MonoBehaviour
{
	public int pointId;
	
	public Boss01_AI_Listener baListener_Prefab;
	
	private Boss01_AI_Listener thisBAListener;
	
	public PlatformLink bossSceneEntrance;
	
	public PlatformLink bossScenePlayingPlatform;
	
	public PlatformLink bossSceneExit;
	
	public string platformMark="V_";
	
	public string platformException="_ED";
	
	private bool bossMode;
	
	public static BossListener instance;

	
	private bool bossEntered;
	
	private void Awake()
	{
		instance=this;
	}
	
	public void enterBossMode()
	{
		bossMode=true;
	}
	
	public void exitBossMode()
	{
		bossMode=false;
	}
	
	
	public PlatformLink getTargetLink(PlatformLink sourceLink=null)
	{
		// Sources whose names contain platformException never get a boss link.
		if(sourceLink.name.Contains(platformException))
			return null;
		
		if(bossMode)
		{
			// The entrance is given only when the source is not already a boss platform, meaning
			// its name does not start with platformMark.
			if(!bossEntered&&(!sourceLink||!sourceLink.name.StartsWith(platformMark)))
			{
				bossEntered=true;
				
				return bossSceneEntrance;
			}
			
			if(!thisBAListener)
			{
				if(sourceLink.teamNameList.Count!=0)
				{
					// Removes leading team names that start with platformMark.
					while(sourceLink.teamNameList.Count!=0&&sourceLink.teamNameList[0].StartsWith(platformMark))
						sourceLink.teamNameList.RemoveAt(0);
				}
				
				bossEntered=true;
				
				// The count is recorded so the coroutine can detect when the next platform is
				// added.
				int pCount=PlatformLink.linkList.Count;
				
				StartCoroutine(lateLayBAPrefab(pCount));
			}
			return bossScenePlayingPlatform;
		}
		else if(bossEntered)
		{
			bossEntered=false;
		
			return bossSceneExit;
		}
		else
			return null;
	}
	
	private IEnumerator lateLayBAPrefab(int count)
	{
		thisBAListener=Instantiate(baListener_Prefab) as Boss01_AI_Listener;
		
		while(PlatformLink.linkList.Count==count)
			yield return 0;
		
		PlatformLink plink=PlatformLink.linkList[PlatformLink.linkList.Count-1];
		
		thisBAListener.bindPlatform(plink,pointId);
		
		// bossEntered is cleared when getTargetLink hands out the exit.
		while(bossEntered)
			yield return 0;
		
		PauseButton_Listener.instance.CallMenuIn("Boss_BeatOut",0);
	}
}
