using UnityEngine;

/// <summary>
/// Training at the start of a run: once it is saved as done, or on a retry, it ends at once.
/// </summary>
public class TrainManager : MonoBehaviour
{
	/// <summary>
	/// Set by the retry button so the next run skips training.
	/// </summary>
	public static bool autoEndTrain=false;
	
	public static TrainManager instance;
	
	/// <summary>
	/// Lesson boxes and the exit trigger, removed when training ends early.
	/// </summary>
	public GameObject[] trainObjects;
	
	public string exitTipName="ReadyGo";
	
	public string saveKey="TrainOver";
	
	void Awake()
	{
		instance=this;
	}
	
	void Start()
	{
		if(autoEndTrain||PlayerPrefs.HasKey(saveKey))
		{
			autoEndTrain=false;
			EndTrain();
		}
	}
	
	public void EndTrain()
	{
		for(int i=0;i<trainObjects.Length;i++)
		{
			if(trainObjects[i])
				Destroy(trainObjects[i]);
		}
		
		SaveAndExit();
		
		ThreeLine_CoinPut.instance.StartAIInvoke();
	}
	
	/// <summary>
	/// Saves training as done and removes the lesson UI, so lane changes are no longer held to a lesson.
	/// </summary>
	public void SaveAndExit()
	{
		PlayerPrefs.SetInt(saveKey,1);
		PlayerPrefs.Save();
		
		if(TrainUIManager.instance)
			Destroy(TrainUIManager.instance.gameObject);
		
		TrainStateManager.instance.Tip(exitTipName);
	}
}
