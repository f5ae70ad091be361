using UnityEngine;

[System.Serializable]
public class TaskInfo{
	public string TaskName;
	public int TaskXode;
}

/// <summary>
/// Copies task codes from the inspector list and tracks the received task index in PlayerPrefs.
/// </summary>
public class TaskLevelCS : MonoBehaviour {
	public TaskInfo[] taskInfo;
	private int TaskLevel;
	private int[] taskCodes;
	// Use this for initialization
	void Start () {
		TaskLevel = PlayerPrefs.GetInt("TaskLevel",0);
		taskCodes = new int[taskInfo.Length];
		for(int i = 0;i<taskInfo.Length;i++){
			taskCodes[i] = taskInfo[i].TaskXode;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	private void AddExperience(int level){
		// Integer division gives 0 for any level of 1 or more.
		float experience = (1/(level+1));
	}
	public void FinishTask(){
		// Defaults to 3; past the last code in taskInfo the level stays.
		int Receivetask = PlayerPrefs.GetInt("Receivetask",3);
		if(Receivetask+1 >= taskCodes.Length) return;
		taskCodes[Receivetask+1] = taskInfo[Receivetask+1].TaskXode;
		Receivetask++;
		PlayerPrefs.SetInt("Receivetask",Receivetask);
	}
}
