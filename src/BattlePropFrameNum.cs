/*
 * Shows the in-game coin, score and diamond counts, refreshed every frame from DataManager. Its
 * transforms animate in from their Target state at start. Once the game stops being active, they
 * animate back to Target, and the root panel is released after every animation finishes.
 */
using UnityEngine;
using System.Collections;

public class BattlePropFrameNum : MonoBehaviour
{
    public float transitionInTime = 0.25f;
    public float transitionOutTime = 0.25f;
    public UILabel coinLabel;
    public UILabel scoreLabel;
    public UILabel diamondLabel;
    public multyTransformConfig[] mtConfigs;

    bool needWait;

    void Start()
    {
        for (int i = 0; i < mtConfigs.Length; i++)
        {
            mtConfigs[i].viewAsTargetStateMent();
            mtConfigs[i].lerpToStatePointInTime("Start", transitionInTime);
        }
    }

    void Update()
    {
        int frameCoinNum = DataManager.instance.getLevelCoins();
        coinLabel.text = frameCoinNum.ToString();

        int frameScore = DataManager.instance.getScore(true);
        scoreLabel.text = frameScore.ToString();

        int frameDiamond = DataManager.instance.getTotalDiamond();
        diamondLabel.text = frameDiamond.ToString();

        // needWait makes the exit sequence run only once.
        if (!GameManager.instance.isGameActive() && !needWait)
        {
            needWait = true;
            for (int i = 0; i < mtConfigs.Length; i++)
            {
                mtConfigs[i].lerpToStatePointInTime("Target", transitionOutTime);
            }
            StartCoroutine(lateRelease());
        }
    }

    System.Collections.IEnumerator lateRelease()
    {
        // Each config is waited on in order, with one extra frame after each.
        int index = 0;
        while (index < mtConfigs.Length)
        {
            while (mtConfigs[index].needWait) yield return null;
            index++;

            yield return null;
        }

        NGUIDelloc.getMyDelloc().ReleasePanel(transform.root.gameObject);
    }
}
