/*
 * Runs the boss reward sequence. It waits for the fade-in panel to start and finish fading out,
 * pauses for fadeInStay seconds, and credits the boss coin and diamond awards. It then fades this
 * panel and both award hints, and finally transitions the start menu out.
 */
using UnityEngine;
using System.Collections;

public class BossEndRound_Listener : MonoBehaviour
{
    public PanelFadeIn pfIn;
    public float fadeInStay = 2f;
    public float transitionInTime = 0.25f;
    public float alphaZeroSpeed = 0.1f;
    public float scaleZeroSpeed = 0.1f;
    public float maxScale = 2.4f;

    UIPanel uiPanel;
    IEnumerator Start()
    {
        uiPanel = GetComponent<UIPanel>();

        while (!pfIn.isFadingOut) yield return null;
        while (pfIn.isFadingOut) yield return null;

        yield return new WaitForSeconds(fadeInStay);

        int coinAward = DataManager.instance.BossCoinAward;
        int diamondAward = DataManager.instance.BossDiamondAward;

        DataManager.instance.addDiamond(diamondAward);
        DataManager.instance.addToTotalCoin(coinAward);

        // Alpha drops by alphaZeroSpeed each frame, so a value of 0.1 empties a full panel in
        // about ten frames.
        while (uiPanel.alpha > 0)
        {
            uiPanel.alpha -= alphaZeroSpeed;
            originalUIHint.getMyUIHint().ScaleAndFadeKey("BossDiamond",maxScale,scaleZeroSpeed,1.0f,alphaZeroSpeed);
            originalUIHint.getMyUIHint().ScaleAndFadeKey("BossCoin", maxScale, scaleZeroSpeed, 1.0f, alphaZeroSpeed);
            yield return null;
        }

        startGameMenuManager.instance.transitionOutAll();
    }
}
