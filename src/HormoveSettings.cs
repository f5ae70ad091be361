/// <summary>
/// Pairs two floats, absAccelerate and absRange, serialized so the Inspector can edit them.
/// </summary>
[System.Serializable]
public class HormoveSettings
{
	public float absAccelerate;
	public float absRange;
}
