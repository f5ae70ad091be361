using UnityEngine;

/// <summary>
/// Obstacle bounds for relive: safeBox is the area to keep clear, totalLength its length along up.
/// </summary>
public class BarrelListener : MonoBehaviour
{
	public BoxCollider safeBox;
	
	public float totalLength=4;
}
