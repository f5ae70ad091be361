/*
 * Plays the click fade on this button and on every linked button. It then asks the character
 * selection listener to switch to targetLinkMenu, optionally going through the start menu's alpha
 * transition.
 */
using UnityEngine;
using System.Collections;

public class AnimationButton_Click : PurchaseButton
{
    public UIFadeManager[] linkTransferButtons;
    public string targetLinkMenu;
    public bool useAlphaBack = true;
    IEnumerator OnClick()
    {
        UIFadeManager uifManager = GetComponent<UIFadeManager>();
        if (uifManager)
        {
            uifManager.btnClicked();
            for (int i = 0; i < linkTransferButtons.Length; i++)
            {
                linkTransferButtons[i].btnClicked();
            }

            // Holds until the fade manager reports isFading as true, then carries on.
            while (!uifManager.isFading)
                yield return null;
        }

        NewCharacterSelectionListener ncsListener = NewCharacterSelectionListener.instance;

        ncsListener.ChartInOut(useAlphaBack, targetLinkMenu);
    }
}
