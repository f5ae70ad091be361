/*
 * Moves a linked transform between two state points according to the parent panel's alpha. On
 * click, it opens targetLinkMenu through the start menu manager once the button's fade has
 * started.
 */
using UnityEngine;
using System.Collections;

public class BestButton_Click : AnimationButton_Click
{
    public multyTransformConfig mtConfig;
    public UIPanel parentPanel;
    Vector3 positionStart;
    Vector3 positionTarget;
    // Use this for initialization
	void Awake ()
    {
        mtConfig.fetchStatePoint("Target");
        positionTarget = mtConfig.getStatePoint("Target");
        positionStart = mtConfig.getStatePoint("Start");
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Alpha 1 puts the transform at Start, alpha 0 at Target, and 0.5 halfway between them.
        mtConfig.transform.position = Vector3.Lerp(positionTarget, positionStart, parentPanel.alpha);
	}

    IEnumerator OnClick()
    {
        UIFadeManager uifManager = GetComponent<UIFadeManager>();
        if (uifManager)
        {
            uifManager.btnClicked();

            while (!uifManager.isFading)
                yield return null;
        }

        startGameMenuManager.instance.linkMenu = targetLinkMenu;
        startGameMenuManager.instance.transitionInAll(1.0f);
    }
}
