using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the frame series: textures at Resources folderPath + each name of animSeriaze, looped
/// on uiTexture one frame every frameTime seconds.
/// </summary>
public class PurchaseButton : MonoBehaviour {
	public string folderPath;
	public string[] animSeriaze = new string[0];
	public UITexture uiTexture;
	public float frameTime = 0.1f;
	
	protected IEnumerator Start(){
		int index = 0;
		while(animSeriaze.Length > 0){
			uiTexture.mainTexture = Resources.Load(folderPath + animSeriaze[index % animSeriaze.Length]) as Texture2D;
			index++;
			yield return new WaitForSeconds(frameTime);
		}
	}
}
