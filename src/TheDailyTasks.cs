/*
 * On start, waits for a web request with a timeout and takes the current time from a sibling
 * component. If that time is more than three minutes past the stored "TaskTimeStr", it picks a
 * random task code for TaskUI and stores the new time.
 */
using UnityEngine;
using System.Collections;

public class TheDailyTasks : MonoBehaviour {

	public int TaskNumber;
	public float timeOut = 3;
	IEnumerator Start(){
		WWW www = new WWW("http://www.baidu.com");
		float preTime = Time.time;
		while(!www.isDone){
			if(Time.time - preTime > timeOut){
				// On timeout nothing is saved, so no new task is chosen.
				yield break;
			}
			yield return null;
		}
		System.DateTime dt = GetComponent<BaiduTimeGetter>().BaiduTime();
		// Without a saved time the default is far in the past, so the first successful run always
		// creates a task.
		string TimeStr = PlayerPrefs.GetString("TaskTimeStr","1970-1-1 0:0:0");
		System.DateTime savedTime = System.Convert.ToDateTime(TimeStr);
		System.DateTime limitMin = savedTime.AddMinutes(3);
		
		if(dt > limitMin){
			Createtask(); 
			PlayerPrefs.SetString("TaskTimeStr",dt.ToString());
		}
	}
	void Update () {
	
	}
	public void Createtask(){
		// The int overload excludes the upper bound, so codes range from 0 to TaskNumber - 1.
		int taskCode = Random.Range(0,TaskNumber);
		PlayerPrefs.SetInt("taskCode",taskCode);
	}
}
