using UnityEngine;

/// <summary>
/// The hero's camera set-up: the point the pitch camera turns about and the field of view of each named camera point.
/// </summary>
public class CharacterConfig : MonoBehaviour
{
	[System.Serializable]
	public class CameraPointConfig
	{
		public string pointName;
		public float fieldOfView = 60;
	}
	
	public static CharacterConfig instance;
	
	public Transform sonPoint;
	
	public CameraPointConfig[] cpConfigs = new CameraPointConfig[0];
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// A point with no entry keeps the camera's current field of view.
	/// </summary>
	public float getFieldOfView(string pointName)
	{
		for (int i = 0; i < cpConfigs.Length; i++)
		{
			if (cpConfigs[i].pointName == pointName)
				return cpConfigs[i].fieldOfView;
		}
		return Camera.main.fieldOfView;
	}
}
