using UnityEngine;

public class TaskUI : MonoBehaviour {

	public TaskInfo[] taskInfo;
	public UILabel TaskContent;
	// Use this for initialization
	void Start () {
		 // Index 0 when no task has been made; it must be less than the length of taskInfo.
		 int taskCode = PlayerPrefs.GetInt("taskCode");
		TaskContent.text = taskInfo[taskCode].TaskName;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
