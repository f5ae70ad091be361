using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Captures a rectangle of the play view at the end of a frame and saves it as a numbered PNG.
/// </summary>
public class PlayingCameraAdjust : MonoBehaviour
{
	[HideInInspector]
	public Texture2D captureTex;
	
	private bool capturing=false;
	
	private static PlayingCameraAdjust instance;
	
	public static PlayingCameraAdjust getMyCameraAdjust()
	{
		return instance;
	}
	
	void Awake()
	{
		instance=this;
	}
	
	/// <summary>
	/// True while a capture is pending.
	/// </summary>
	public bool needWait
	{
		get{return capturing;}
	}
	
	public void Capture(Rect rect)
	{
		if(capturing)
			return;
		capturing=true;
		captureTex=null;
		StartCoroutine(captureProc(rect));
	}
	
	IEnumerator captureProc(Rect rect)
	{
		yield return new WaitForEndOfFrame();
		Texture2D tex=new Texture2D((int)rect.width,(int)rect.height);
		tex.ReadPixels(rect,0,0);
		tex.Apply();
		captureTex=tex;
		capturing=false;
	}
	
	public string fileName(int index)
	{
		return filePath(index.ToString());
	}
	
	string filePath(string index)
	{
		return Path.Combine(Application.persistentDataPath,"Capture"+index+".png");
	}
	
	public void SaveCapture(string index)
	{
		File.WriteAllBytes(filePath(index),captureTex.EncodeToPNG());
	}
}
