using UnityEngine;

/// <summary>
/// Asks for a capture of the screen section that UIViewSection marks; the section is centred, so
/// its left and bottom edges give the rest.
/// </summary>
public class SectionCaptureListener : MonoBehaviour
{
	private static SectionCaptureListener instance;
	
	public static SectionCaptureListener getMyCaptureListener()
	{
		return instance;
	}
	
	void Awake()
	{
		instance=this;
	}
	
	public void setCaptureRect()
	{
		UIViewSection section=UIViewSection.instance;
		float x=section.getCollectScreenX();
		float y=section.getCollectScreenY();
		Rect rect=new Rect(x,y,Screen.width-2*x,Screen.height-2*y);
		PlayingCameraAdjust.getMyCameraAdjust().Capture(rect);
	}
}
