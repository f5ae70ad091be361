/*
 * Marks respawn positions along platform paths. On Start it finds the walkGuidarPoint nearest to
 * itself and records it as startIndex. It then steps back turnBackDistance worth of points,
 * following predecessor links when the current link runs short, and stores the result in
 * pointIndex and reliveLink. Each getter stays in the static rpGetterList from Start until
 * OnDestroy. When the player's collider enters during active play it hands itself to
 * CharacterReliveListener, and GoBack runs a coroutine that drags the player backwards along the
 * path frame by frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RelivePointGetter : MonoBehaviour
{
	public static List<RelivePointGetter> rpGetterList=new List<RelivePointGetter>();//此获取器适用于情况：reliveIndex在其他对象之前时需要重建情况
	[HideInInspector]
	public List<PlatformLink> pLinkList=new List<PlatformLink>();//存储获取器下的platform links
	
	protected int pointIndex=0;//这个index表示获取器可以从哪个地图路径节点重生
	
	protected PlatformLink reliveLink=null;//这个加入主要是为了可以以任意节点为初始地图重生；
	
	protected PlayerControllerHelper pcHelper
	{
		get
		{
			return PlayerControllerHelper.instance;
		}
	}
	
	/// <summary>
	/// Nearest path node before the pull-back; reliveIndex exposes it.
	/// </summary>
	protected int startIndex=0;
	
	public int reliveIndex
	{
		get{return startIndex;}
	}
	
	/// <summary>
	/// True while goBackProc runs; GoBack ignores calls until it clears, and isGoing exposes it.
	/// </summary>
	private bool needWait=false;
	
	protected PlatformLink overideLink=null;
	
	void Start()
	{
		//首先得到父对象下的platform link
		PlatformLink pLink=transform.root.GetComponent<PlatformLink>();
		
		//遍历pLink pathPoint 得到离这个获取器最近的点做为重生点
		SetCurrentPoint(pLink,transform);
		
		//添加到链表
		rpGetterList.Add(this);
	}
	
	protected void OnDestroy()
	{
		//从列表当中移除
		rpGetterList.Remove(this);
	}
	
	/// <summary>
	/// The test compares against the collider on the player's root object, not on the helper
	/// itself.
	/// </summary>
	protected void OnTriggerEnter(Collider other)
	{
		if(GameManager.instance.isGameActive()==false)//游戏未激活 不判断
			return;
		
		//如果是人物碰撞 更新人物重生数据
		if(pcHelper!=null&&pcHelper.transform.root.collider==other)
		{
			//出发人物重生数据更新
			CharacterReliveListener.instance.setReliveInfo(this);
		}
	}
	
	
	/// <summary>
	/// Sets the current point.
	/// </summary>
	/// <param name='pLink'>
	/// pLink.
	/// </param>
	public void SetCurrentPoint(PlatformLink pLink,Transform sourceTransform)
	{
		if(pLink==null||sourceTransform==null)
			return;
		
		float minDis=0;//最小间距
		
		for(int i=0;i<pLink.walkGuidarPoints.Count;i++)//遍历pLink pathPoint 得到离这个获取器最近的点做为重生点
		{
			float tmpDis=Vector3.Distance(pLink.walkGuidarPoints[i].position,sourceTransform.position);
			
			// The first node seeds the minimum; on equal distances the earlier index is kept.
			if(i==0||tmpDis<minDis)
			{
				minDis=tmpDis;
				
				pointIndex=i;
			}
		}
		
		startIndex=pointIndex;
		
		SetRelivePoint(pLink);//获得重生的点后确定重生点  如果往回推个缓冲距离后 在pintIndex前一个节点+

	}
	

	/// <summary>
	/// Returns the index of the walkGuidarPoint nearest to point, -1 for a null link and 0 when the
	/// link has no points.
	/// </summary>
	public int getMaxIndex(PlatformLink pLink,Vector3 point)
	{
		if(pLink==null)
		{
			return -1;
		}
		float minDis=0;
		int result=0;
		for(int i=0;i<pLink.walkGuidarPoints.Count;i++)//遍历pLink pathPoint 得到离这个获取器最近的点做为重生点
		{
			float tmpDis=(pLink.walkGuidarPoints[i].position-point).magnitude;
			
			if(i==0||tmpDis<minDis)
			{
				minDis=tmpDis;
				
				result=i;
				
			}
		}

		return result;

	}


	/// <summary>
	/// The step count is the turn-back distance in nodes. With turnBackDistance 28 and pointStep 4
	/// it is 7; from pointIndex 5 the shortfall is 2, so on a predecessor with 10 points pointIndex
	/// becomes 8.
	/// </summary>
	public void SetRelivePoint(PlatformLink pLink)
	{
		int offPointCount=Mathf.RoundToInt(ValidDatas.instance.turnBackDistance/pLink.pointStep);//偏移至少轮数
		
		// A result landing exactly on node 0 stays on this link.
		if(pointIndex-offPointCount>=0)
		{
			pointIndex-=offPointCount;
			
			reliveLink=pLink;
		}
		else
		{
			//重生点在当前link不存在 
			//向前找到可用的link 
			int countLeft=offPointCount-pointIndex;
			
			PlatformLink currentLink=pLink;
			
			PlatformLink preLink=null;
			
			// If no predecessor has enough points, the loop ends with pointIndex and reliveLink
			// left as they were before.
			while( (preLink=preConnectLink(currentLink))!=null)
			{
				// Every predecessor visited is recorded, including the one finally chosen.
				pLinkList.Add(preLink);
				// A predecessor with exactly countLeft points is accepted and gives index 0.
				if(preLink.walkGuidarPoints.Count>=countLeft)//前一个link可用
				{
					pointIndex=(preLink.walkGuidarPoints.Count-countLeft);
					
					reliveLink=preLink;
					break;
				}
				else
				{
					countLeft-=preLink.walkGuidarPoints.Count;
				}
				
				currentLink=preLink;
			}
			
			
		}
	}
	
	/// <summary>
	/// Returns the first link in PlatformLink.linkList whose first exit is pLink, skipping links
	/// with no exits, or null when none matches.
	/// </summary>
	public static PlatformLink preConnectLink(PlatformLink pLink)
	{
		for(int i=0;i<PlatformLink.linkList.Count;i++)
		{
			if(PlatformLink.linkList[i].exitLinks.Length==0)
			continue;
			if(PlatformLink.linkList[i].exitLinks[0]==pLink)
				return PlatformLink.linkList[i];
		}
		
		return null;
	}
	
	public static bool isPrelinkOf(PlatformLink preLink,PlatformLink currentLink)
	{
		if(preLink==null||currentLink==null)
			return false;
		
		if(preLink.exitLinks.Length==0)
			return false;
		
		return preLink.exitLinks[0]==currentLink;
	}
	
	public bool isGoing
	{
		get{return needWait;}
	}
	
	public void GoBack()
	{
		if(needWait)
			return;
		
		needWait=true;
		
		StartCoroutine(goBackProc());
	}
	
	/// <summary>
	/// Builds a backward list of path nodes starting at the current platform's startIndex and
	/// extends it into the previous platform if needed. It then interpolates along that list,
	/// moving the player forward by maxSpeed per frame until totalBack is covered or the list runs
	/// out.
	/// </summary>
	IEnumerator goBackProc()
	{
		float totalBack=ValidDatas.instance.turnBackDistance;
		
		totalBack=Mathf.Min(totalBack,ValidDatas.instance.turnBackDistance);
		
		float currentLength=0;
		
		List<Transform> pointList=new List<Transform>();

		//从当前断重新从0断开始搜寻满足length需求的点
		int currentIndex=pcHelper.CurrentPlatform.startIndex;
		//1.首先将当前断需要倒退的点添加入list
		int pointCount=(int)(totalBack/pcHelper.CurrentPlatform.pointStep);
		// pointCount is truncated. With totalBack 28, step 4 and currentIndex 10 it takes 7 nodes,
		// 10 down to 4.
		if(pointCount<=currentIndex+1)
		{
			for(int i=currentIndex;i>=currentIndex+1-pointCount;i--)
			{
				pointList.Add(pcHelper.CurrentPlatform.walkGuidarPoints[i]);
			}
		}
		else
		{
			for(int i=currentIndex;i>=0;i--)
			{
				pointList.Add(pcHelper.CurrentPlatform.walkGuidarPoints[i]);
			}
			//2.判断当前断是否能满足，不能则在前段继续寻找
			float missingBack=totalBack-currentIndex*pcHelper.CurrentPlatform.pointStep;
			if(PlatformLink.currentPrePlatform)
			{
				int missingCount=(int)(missingBack/PlatformLink.currentPrePlatform.pointStep);
				int preLinkCount=PlatformLink.currentPrePlatform.walkGuidarPoints.Count;
				
				for(int i=preLinkCount-1;i>=Mathf.Max(preLinkCount-missingCount,0);i--)
				{
					pointList.Add(PlatformLink.currentPrePlatform.walkGuidarPoints[i]);
				}
				
				// Cleared after use, so the previous platform is added to the path only once.
				PlatformLink.currentPrePlatform=null;
			}
		}

		// The current platform's step is used for the whole list, including the nodes taken from
		// the previous platform.
		float step=pcHelper.CurrentPlatform.pointStep;
		
		GameObject tmpObject=new GameObject("tmpObject");
		//3.在满足的路径上搜寻位置达到的目标距离*2（路径旋转的情况）
		
		while(currentLength<totalBack)
		{
			// With currentLength 10 and step 4, pStart is 2 and lerpValue is 0.5, halfway between
			// nodes 2 and 3.
			int pStart=(int)(currentLength/step);
			
			float lerpValue=currentLength-pStart*step;
			
			lerpValue/=step;
			
			// Running out of nodes ends the walk early with the same cleanup as the normal exit.
			if(pStart+1>=pointList.Count)
			{
				GameObject.DestroyImmediate(tmpObject);

				needWait=false;
				yield break;
			}
			
			tmpObject.transform.position=Vector3.Lerp(pointList[pStart].position,pointList[pStart+1].position,lerpValue);
			tmpObject.transform.rotation=Quaternion.Lerp(pointList[pStart].rotation,pointList[pStart+1].rotation,lerpValue);
			
			// Keeps the player's sideways lane by offsetting along the interpolated frame's right
			// axis.
			pcHelper.transform.position=tmpObject.transform.position-tmpObject.transform.right*pcHelper.RealHorMove;			
			
			Quaternion targetRot=Quaternion.LookRotation(tmpObject.transform.up,tmpObject.transform.forward);
			
			pcHelper.transform.rotation=Quaternion.Lerp(pcHelper.transform.rotation,targetRot,pcHelper.maxForwardSpeed*0.5f);
			
			if(ChaseController.instance!=null)
				ChaseController.instance.Relive();
			
			CameraController.instance.NervousFocus();
			
			
			//修改扫描状态 以便更新生成器状态
			PlatformLink rLink=pointList[pStart].root.GetComponent<PlatformLink>();
			
			// Updates the scan position of the link under the player so that link's state follows
			// the backward move.
			rLink.setStartIndex(pointList[pStart]);
			
			pcHelper.SetPlatform(rLink);//此方法可能会设置重生点（可能会有隐患  在游戏之初或有重生过程中）
			
			currentLength+=pcHelper.maxSpeed;
			
			yield return null;
		}
		
		GameObject.DestroyImmediate(tmpObject);
		
		needWait=false;
	}
}
