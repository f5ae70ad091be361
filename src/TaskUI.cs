using UnityEngine;

public class TaskUI : MonoBehaviour {

	public TaskInfo[] taskInfo;
	public UILabel TaskContent;
	// Use this for initialization
	void Start () {
		 // Index 0 when no task has been made; it must be less than the length of taskInfo.
		 int TaskClip = PlayerPrefs.GetInt("taskCode");
		 string content = taskInfo[TaskClip].TaskName;
		TaskContent.text = content;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
