using UnityEngine;

public class standAloneRelivePointGuidar : MonoBehaviour
{
	//用于crazy连接 重生点不受影响（重生点将保留到非crazy边界即此特殊连接口）

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
