using UnityEngine;

/// <summary>
/// Relive getter at a cliff: the respawn node is the one nearest relivePoint when it is set.
/// </summary>
public class CliffPointGetter : RelivePointGetter
{
	public Transform relivePoint;
	
	void Start()
	{
		SetCurrentPoint(transform.root.GetComponent<PlatformLink>(),relivePoint?relivePoint:transform);
		
		rpGetterList.Add(this);
	}
}
