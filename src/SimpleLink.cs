/*
 * A PlatformLink whose inspector context-menu command clones this link and links the clone to its
 * first exit.
 */
using UnityEngine;

public class SimpleLink : PlatformLink
{
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnDestroy()
	{
	}
	
	[ContextMenu("拼接")]
	public void RepeatLink()
	{
		SimpleLink tmpClone=Instantiate(this) as SimpleLink;
	
		tmpClone.Link(exits[0]);
	}
}
