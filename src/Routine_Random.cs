/*
 * Keeps one randomly chosen entry of rInfoList. While more than one remains, it picks a random
 * entry, destroys its display objects one per frame, and removes it from the list. With one entry
 * or none, nothing happens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Routine_Random : MonoBehaviour {
	
	/*
	 * 该路径使用的环境转换轮换（地图材质）
	 * */
	
	public List<routineInfo> rInfoList=new List<routineInfo>();//轮换列表
	
	// Use this for initialization
	IEnumerator Start () 
	{
		//销毁多余的轮换环境
		while(rInfoList.Count>1)
		{
			int index=Random.Range(0,rInfoList.Count);
			
			//销毁对象
			for(var i=0;i<rInfoList[index].routineDisplays.Length;i++)
			{
				Destroy(rInfoList[index].routineDisplays[i]);
				
				yield return null;
			}
			
			rInfoList.RemoveAt(index);
			
			yield return null;
		}

		
	}
	
}

/// <summary>
/// Serializable so each entry's display objects can be set in the inspector.
/// </summary>
[System.Serializable]
public class routineInfo
{
	public GameObject []routineDisplays;
}
