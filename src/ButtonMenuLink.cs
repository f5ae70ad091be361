/*
 * On click, waits until no other object holds MenuClick.mClick and its own fade has ended. It
 * releases the root panel when the shop listener exists, then sends the start menu to linkName.
 */
using UnityEngine;
using System.Collections;

public class ButtonMenuLink : MonoBehaviour
{
    public string linkName;
    UIFadeManager uifManager;
    void Start()
    {
        uifManager = GetComponent<UIFadeManager>();
    }

    void Update()
    {
    }

    IEnumerator OnClick()
    {
        while (MenuClick.mClick && MenuClick.mClick.gameObject != gameObject) yield return null;

        while (uifManager && uifManager.isFading) yield return null;

        if(ShopListenerUI.instance)
        NGUIDelloc.getMyDelloc().ReleasePanel(transform.root.gameObject);

        startGameMenuManager.instance.linkMenu = linkName;
        startGameMenuManager.instance.transitionInAll(1.0f);
    }
}
