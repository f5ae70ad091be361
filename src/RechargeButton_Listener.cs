/*
 * On click, waits out any running fade, replays it, and removes its collider to block further
 * clicks. It then stores linkMenu on the selection listener for its next return and eases the
 * level-up menu out.
 */
using UnityEngine;
using System.Collections;

public class RechargeButton_Listener : MonoBehaviour
{
    public string linkMenu;
    public LevelUpMenuListener lum_Listener;
    IEnumerator OnClick()
    {
        UIFadeManager uifManager = GetComponent<UIFadeManager>();
        if (uifManager)
        {
            while (uifManager.isFading)yield return null;
            uifManager.btnClicked();
        }
        Destroy(collider);
        NewCharacterSelectionListener.instance.linkMenu = linkMenu;
        lum_Listener.EaseOut();
    }
}
