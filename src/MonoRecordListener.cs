using UnityEngine;

/// <summary>
/// Records its object's world position and angles while playing, kept in PlayerPrefs under the
/// object's name, so an edit-mode helper can rebuild them on an object of the same name.
/// </summary>
public class MonoRecordListener : MonoBehaviour
{
	private static MonoRecordListener instance;
	
	public static MonoRecordListener getMyListener()
	{
		if(!instance)
			instance=FindObjectOfType(typeof(MonoRecordListener)) as MonoRecordListener;
		return instance;
	}
	
	void Awake()
	{
		instance=this;
	}
	
	void Update()
	{
		setVector(gameObject,"worldPoint",transform.position);
		setVector(gameObject,"worldAngles",transform.eulerAngles);
	}
	
	void setVector(GameObject g,string key,Vector3 v)
	{
		string k=g.name+key;
		PlayerPrefs.SetFloat(k+"_x",v.x);
		PlayerPrefs.SetFloat(k+"_y",v.y);
		PlayerPrefs.SetFloat(k+"_z",v.z);
	}
	
	public Vector3 getVector(GameObject g,string key)
	{
		string k=g.name+key;
		return new Vector3(PlayerPrefs.GetFloat(k+"_x"),PlayerPrefs.GetFloat(k+"_y"),PlayerPrefs.GetFloat(k+"_z"));
	}
}
