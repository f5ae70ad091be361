/*
 * Shows the round tip panel. It drives every child multyTransformConfig into its Start state over
 * transitionInTime and waits for each to finish. Once the game is active, it lowers the panel
 * alpha by alphaZeroSpeed per frame and then releases the root object. Meanwhile Update calls
 * ScaleAndFadeKey on the Round hint every frame while the game is active.
 */
using UnityEngine;
using System.Collections;

public class RoundTipListener : MonoBehaviour
{
	private multyTransformConfig[] mtConfigs;
	private UIPanel uiPanel;
	
	public float transitionInTime=0.25f;
	public float alphaZeroSpeed=0.1f;
	public float scaleZeroSpeed=0.1f;
	public float maxScale=1.2f;

	// Use this for initialization
	private IEnumerator Start ()
	{
		uiPanel=GetComponent<UIPanel>();
		
		mtConfigs=gameObject.GetComponentsInChildren<multyTransformConfig>();
		
		for(int i=0;i<mtConfigs.Length;i++)
		{
			mtConfigs[i].viewAsTargetStateMent();
			
			mtConfigs[i].lerpToStatePointInTime("Start",transitionInTime);
		}
		
		for(int i=0;i<mtConfigs.Length;i++)
		{
			// Each config is waited on in turn, with an extra frame after each one.
			while(mtConfigs[i].needWait)
				yield return null;
			
			yield return null;
		}
		
		while(!GameManager.instance.isGameActive())
			yield return null;
		
		// For example, alpha 1 with alphaZeroSpeed 0.1 fades out in about ten frames.
		while(uiPanel.alpha>0)
		{
			uiPanel.alpha-=alphaZeroSpeed;
			
			yield return null;
		}
		
		NGUIDelloc.getMyDelloc().ReleasePanel(transform.root.gameObject);
	}
	
	// Update is called once per frame
	private void Update ()
	{		
		if(!GameManager.instance.isGameActive())
			return;
			
		originalUIHint.getMyUIHint().ScaleAndFadeKey("Round",maxScale,scaleZeroSpeed,1,alphaZeroSpeed);
	}
}
