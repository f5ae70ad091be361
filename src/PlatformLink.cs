using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A track piece. The player's target walks its guide points, pointStep apart, at the player's
/// forward speed; when they run out the player goes on to exitLinks[0]. The next link is made when
/// the player first walks this one: BossListener's choice in boss mode, else the first name of
/// teamNameList loaded from Resources, attached at exits[0], with its obstacles' relive points bound.
/// Leaving a link releases the one two links behind it.
/// </summary>
public class PlatformLink : MonoBehaviour
{
	public static List<PlatformLink> linkList=new List<PlatformLink>();
	
	// The link the player came from, for the walk back on relive.
	public static PlatformLink currentPrePlatform;
	
	// The guide point after the current one; the player's target lies between the two.
	public static Transform cmpPoint;
	
	public List<Transform> walkGuidarPoints=new List<Transform>();
	
	public float pointStep=2;
	
	public Transform[] exits=new Transform[0];
	
	public PlatformLink[] exitLinks=new PlatformLink[0];
	
	public List<string> teamNameList=new List<string>();
	
	public bool cliff;
	
	[HideInInspector]
	public bool freezeHorMove;
	
	[HideInInspector]
	public int startIndex;
	
	private float pointOff;
	
	private bool nextMade;
	
	public float PointOff
	{
		get{return pointOff;}
	}
	
	void Awake()
	{
		linkList.Add(this);
	}
	
	public Transform getCurrentGuidar()
	{
		if(!nextMade)
		{
			nextMade=true;
			makeNext();
		}
		pointOff+=PlayerControllerHelper.instance.maxForwardSpeed;
		while(pointOff>=pointStep&&startIndex<walkGuidarPoints.Count)
		{
			pointOff-=pointStep;
			startIndex++;
		}
		if(startIndex>=walkGuidarPoints.Count)
			return null;
		// The last point leads to the next link's first; with no next link it is not walked.
		if(startIndex+1<walkGuidarPoints.Count)
			cmpPoint=walkGuidarPoints[startIndex+1];
		else if(exitLinks.Length!=0)
			cmpPoint=exitLinks[0].walkGuidarPoints[0];
		else
			return null;
		return walkGuidarPoints[startIndex];
	}
	
	public void setStartIndex(Transform point)
	{
		startIndex=walkGuidarPoints.IndexOf(point);
		pointOff=0;
	}
	
	void makeNext()
	{
		PlatformLink target=BossListener.instance?BossListener.instance.getTargetLink(this):null;
		List<string> names=new List<string>(teamNameList);
		if(!target&&exitLinks.Length==0&&names.Count!=0)
		{
			// The names go round, so the track never ends.
			GameObject prefab=Resources.Load(names[0]) as GameObject;
			names.Add(names[0]);
			names.RemoveAt(0);
			target=prefab.GetComponent<PlatformLink>();
		}
		if(!target)
			return;
		PlatformLink next=Instantiate(target) as PlatformLink;
		next.teamNameList=names;
		next.Link(exits[0]);
		foreach(obstaclePointGetter getter in next.GetComponentsInChildren<obstaclePointGetter>())
			getter.bindPlatform(next);
	}
	
	/// <summary>
	/// Puts this link's first guide point on exit and makes this link the exit of exit's link.
	/// </summary>
	public void Link(Transform exit)
	{
		Transform first=walkGuidarPoints[0];
		transform.rotation=exit.rotation*Quaternion.Inverse(first.rotation)*transform.rotation;
		transform.position+=exit.position-first.position;
		exit.root.GetComponent<PlatformLink>().exitLinks=new PlatformLink[]{this};
	}
	
	void OnTargetNull()
	{
		if(exitLinks.Length==0)
			return;
		// Two pieces stay behind the player for the relive walk back and the chaser's reset.
		PlatformLink pre=RelivePointGetter.preConnectLink(this);
		PlatformLink passed=pre?RelivePointGetter.preConnectLink(pre):null;
		if(passed)
		{
			linkList.Remove(passed);
			Destroy(passed.gameObject);
		}
		PlatformLink next=exitLinks[0];
		currentPrePlatform=this;
		next.startIndex=0;
		next.pointOff=pointOff;
		PlayerControllerHelper.instance.SetPlatform(next);
	}
	
	/// <summary>
	/// Under speed-up a junction nobody turned at is taken toward the side the player runs on.
	/// </summary>
	void AutoAction()
	{
		TurnTrigger trigger=GetComponent<TurnTrigger>();
		if(trigger)
			trigger.turn(PlayerControllerHelper.instance.HorMove>=0);
		OnTargetNull();
	}
}
