/*
 * Places at most one random pickup along this platform's path, and only when no
 * AppearanceProbability already exists in the scene. It walks the PlatformLink's walkGuidarPoints
 * one per frame and picks a random prefab at each point. It spawns that prefab at the first point
 * where Random.value falls below the prefab's probability, then stops. Spawned objects are tracked
 * and destroyed along with this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PowerUpListener : MonoBehaviour
{
	public AppearanceProbability[] appearanceProbs;

	/// <summary>
	/// Parallel to appearanceProbs and read with the same random index, so it must be at least as
	/// long.
	/// </summary>
	[HideInInspector]
	public float []probablity;//生成概率
	
	PlatformLink pLink=null;
	
	List<AppearanceProbability> appearanceProbList=new List<AppearanceProbability>();
	// Use this for initialization
	IEnumerator Start ()
	{
		// Any existing AppearanceProbability in the scene makes this coroutine end at once, so
		// nothing is spawned.
		if (FindObjectOfType(typeof(AppearanceProbability)))
			yield break;
		
		pLink=GetComponent<PlatformLink>();
		
		int index=0;
		
		float []xOffs=new float[3];
		
		xOffs[0]=0;
		
		xOffs[1]=-PlayerControllerHelper.instance.MaxRange;
		
		xOffs[2]=PlayerControllerHelper.instance.MaxRange;
		
		while(index<pLink.walkGuidarPoints.Count)
		{
			int randomIndex=Random.Range(0,appearanceProbs.Length);
			
			AppearanceProbability appearanceProb=appearanceProbs[randomIndex];
			
			float distance=index*pLink.pointStep;
			
			float prob=Random.value;
			
			// With an entry of 0.2, each visited point has about a one-in-five chance of spawning
			// that prefab.
			if(prob<probablity[randomIndex])
			{
				appearanceProb=Instantiate(appearanceProb) as AppearanceProbability;
			
				Vector3 position=pLink.walkGuidarPoints[index].position;
				
				// The prefab's own y position is reused as an offset along the path point's
				// forward direction.
				position+=pLink.walkGuidarPoints[index].forward*appearanceProb.transform.position.y;
				
				appearanceProb.transform.position=position;
				
				appearanceProb.transform.rotation=pLink.walkGuidarPoints[index].rotation;
				
				appearanceProbList.Add(appearanceProb);
				
				yield break;
			}
			
			index++;
			
			yield return null;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// The Unity null test skips entries already destroyed elsewhere before DestroyImmediate is
	/// called.
	/// </summary>
	void OnDestroy()
	{
		for(int i=0;i<appearanceProbList.Count;i++)
		{
			if(appearanceProbList[i])
			DestroyImmediate(appearanceProbList[i].gameObject);
		}
		
		appearanceProbList.Clear();
	}
}
