using UnityEngine;

/// <summary>
/// Walks a track of PlatformLinks like the player does: subDistance along the current link's guide
/// points, sideways by horizontalMove, lifted by offHeight; links follow through exitLinks[0].
/// </summary>
public class AITemplate : MonoBehaviour
{
	public float speed=0.6f;
	
	public float jumpHeight=2;
	
	public float gravity=10;
	
	protected PlatformLink currentPlatform;
	
	protected int currentIndex;
	
	protected int walkingIndex;
	
	protected float subDistance;
	
	protected float offHeight;
	
	protected float horizontalMove;
	
	protected float maxHeightTime;
	
	protected float startSpeed;
	
	protected bool paused;
	
	protected PlayerControllerHelper pcHelper
	{
		get{return PlayerControllerHelper.instance;}
	}
	
	public void OnGamePause(bool pause)
	{
		paused=pause;
	}
	
	public void SetHorizontal(float horValue)
	{
		horizontalMove=horValue;
	}
	
	/// <summary>
	/// Moves speed along the track (backwards when negative) and places the walker there. Running off
	/// the start with no earlier link drops the platform; at the end with no exit it waits.
	/// </summary>
	protected void FectchNext()
	{
		subDistance+=speed;
		
		while(subDistance<0)
		{
			currentPlatform=RelivePointGetter.preConnectLink(currentPlatform);
			
			if(!currentPlatform)
				return;
			
			subDistance+=currentPlatform.walkGuidarPoints.Count*currentPlatform.pointStep;
		}
		
		// The last point of a link is one step before the first point of its exit.
		while(subDistance>=currentPlatform.walkGuidarPoints.Count*currentPlatform.pointStep&&nextLink(currentPlatform))
		{
			subDistance-=currentPlatform.walkGuidarPoints.Count*currentPlatform.pointStep;
			
			currentPlatform=nextLink(currentPlatform);
		}
		
		int count=currentPlatform.walkGuidarPoints.Count;
		
		float step=currentPlatform.pointStep;
		
		subDistance=Mathf.Min(subDistance,(nextLink(currentPlatform)?count:count-1)*step);
		
		currentIndex=Mathf.Min((int)(subDistance/step),count-1);
		
		walkingIndex=Mathf.Min(Mathf.RoundToInt(subDistance/step),count-1);
		
		Transform from=currentPlatform.walkGuidarPoints[currentIndex];
		
		Transform to=currentIndex+1<count?currentPlatform.walkGuidarPoints[currentIndex+1]:
			(nextLink(currentPlatform)?nextLink(currentPlatform).walkGuidarPoints[0]:from);
		
		float key=subDistance/step-currentIndex;
		
		Quaternion guideRot=Quaternion.Lerp(from.rotation,to.rotation,key);
		
		// As for the player, the guide's up is the facing and its forward the surface normal.
		transform.position=Vector3.Lerp(from.position,to.position,key)+guideRot*Vector3.right*horizontalMove+guideRot*Vector3.forward*offHeight;
		
		transform.rotation=Quaternion.LookRotation(guideRot*Vector3.up,guideRot*Vector3.forward);
	}
	
	PlatformLink nextLink(PlatformLink pLink)
	{
		if(pLink.exitLinks.Length==0)
			return null;
		
		return pLink.exitLinks[0];
	}
}
