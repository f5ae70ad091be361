/*
 * Subscribes to CharacterReliveListener's rEvent. Once the player has reached this obstacle's
 * platform, each relive event checks the camera's horizontal position against a safe point in
 * front of the barrel along transform.up. If the camera lies behind that point, the obstacle's
 * parent object is destroyed. bindPlatform sets the relive point from the path node nearest a
 * temporary marker at the barrel's safe box and registers in rpGetterList.
 */
using UnityEngine;
using System.Collections;

public class obstaclePointGetter : CliffPointGetter
{
	
	/// <summary>
	/// Stays false until the player's current platform is this object's root link, so relive events
	/// before that are ignored.
	/// </summary>
	bool canMakeOclussion;
	
	public bool makeOclussion=true;
	
	// Use this for initialization
	IEnumerator Start ()
	{
		CharacterReliveListener.instance.rEvent+=ObstacleReliveEvent;
		
		PlatformLink plink=transform.root.GetComponent<PlatformLink>();
		
		while(pcHelper==null||pcHelper.CurrentPlatform!=plink)
			yield return null;
		
		
		canMakeOclussion=true;
	}
	
	void OnDestroy()
	{
		CharacterReliveListener.instance.rEvent-=ObstacleReliveEvent;
	}
	
	void ObstacleReliveEvent()
	{
		if(!makeOclussion||!canMakeOclussion)
			return;
		
		
		BarrelListener barrel=GetComponent<BarrelListener>();
		
		PlatformLink pLink=transform.root.GetComponent<PlatformLink>();
		
		if(barrel==null||pLink==null)
			return;
		
		//通过获取器包围盒计算出最近的安全点 对极限距离进行比较 近距离的不跳转 形成遮挡
		Bounds bound=barrel.safeBox.bounds;
		
		// With extents x 2 and z 3 the safe point sits 3 units from the box centre against
		// transform.up.
		float maxLength=Mathf.Max(bound.extents.x,bound.extents.z);
		
		Vector3 safePoint=bound.center-transform.up*maxLength;
		
		//判断当前摄像机是否在这个点和底部点之间//如果位移往前 进行跳转
		Vector3 dir=Camera.main.transform.position-safePoint;
		
		// Vertical difference is dropped so only the horizontal offset counts.
		dir.y=0;
		
		float result=Vector3.Dot(dir,transform.up);
		
		if(result<0)
		{
			// Only a parent below the root is destroyed, so the root link itself is kept.
			if(transform.parent!=transform.root)
				Destroy(transform.parent.gameObject);
		}
	}
	
	public void bindPlatform(PlatformLink pLink)
	{
		//此处和之前reliveFunction取到的位置不同  此处更有安全性
		BarrelListener barrel=GetComponent<BarrelListener>();
		
		if(barrel==null)
			return;
		
		//1.生成获取器
		GameObject tmpReliveGuidarObject=new GameObject("R_Near");
		
		// The marker sits half the barrel's totalLength from the safe box centre, against the
		// box's up axis.
		tmpReliveGuidarObject.transform.position=barrel.safeBox.bounds.center-barrel.safeBox.transform.up*barrel.totalLength/2;
		
		//2.获取最近的路径节点
		relivePoint=getNearestPoint(tmpReliveGuidarObject.transform,pLink);//离获取器最近的路径节点
		
		SetCurrentPoint(pLink,relivePoint);
		
		//3销毁获取器
		
		Destroy(tmpReliveGuidarObject);
		
		RelivePointGetter.rpGetterList.Add(this);
	}
	
	
	/// <summary>
	/// Same nearest-node scan as in RelivePointGetter but returns the Transform; an empty point
	/// list makes the final index throw.
	/// </summary>
	public Transform getNearestPoint(Transform sourceTransform,PlatformLink targetLink)
	{
		float minDis=0;//最小间距
		
		int index=0;
		
		for(int i=0;i<targetLink.walkGuidarPoints.Count;i++)//遍历pLink pathPoint 得到离这个获取器最近的点做为重生点
		{
			float tmpDis=Vector3.Distance(targetLink.walkGuidarPoints[i].position,sourceTransform.position);
			
			if(i==0||tmpDis<minDis)
			{
				minDis=tmpDis;
				
				index=i;
			}
		}
		
		return targetLink.walkGuidarPoints[index];
	}
	
}
