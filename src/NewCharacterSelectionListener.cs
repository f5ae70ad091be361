/*
 * Singleton for the character selection screen. Its child multyTransformConfig animations move to
 * "Target" to leave the screen and to "Start" to return. While they run, needWait blocks new
 * transitions, and chartRanging exposes it. After a Target move, it either loads targetMenu
 * locally as chartList or, when useAlphaBack is set, hands targetMenu to the start menu manager.
 * It also shows a lock overlay for locked characters, hides claimed gift buttons, slides the rest
 * into place, and forwards previous and next clicks to the scenery listener.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pairs a locked character id with the button linked to it.
/// </summary>
[System.Serializable]
public class lockInfo
{
    public int id;
    public GameObject linkButton;
}

public class NewCharacterSelectionListener : MonoBehaviour
{
    public static NewCharacterSelectionListener instance;
    public GameObject btnLock;
    public UIPanel[] lockPanels;
    public List<lockInfo> lkInfos = new List<lockInfo>();
    public GameObject btnGift001;
    public GameObject btnGift002;
    public GameObject btnGift003;

    public Transform TipPoint;

    private List<GameObject> btnGiftList = new List<GameObject>();

    /// <summary>
    /// Slot positions for the gift buttons, in the same order as btnGiftList.
    /// </summary>
    Vector3[] localPositions;

    string targetMenu = "Charts";

    public GameObject btnPre;
    public GameObject btnNext;
    bool needWait = false;
    bool useAlphaBack = false;

    CharacterSelectionSceneryListener cssListener;
    multyTransformConfig[] mtConfigs;

    GameObject chartList;
    GameObject channelButton;
    List<Collider> colliderList = new List<Collider>();
    public bool chartRanging
    {
        get
        {
            return needWait;
        }
    }
    /// <summary>
    /// When set, the next "Start" transition skips the animation and opens this menu through the
    /// start menu manager instead.
    /// </summary>
    public string linkMenu = string.Empty;
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        cssListener = CharacterSelectionSceneryListener.instance;
        UIEventListener.Get(btnGift001).onClick = gift001Click;
        UIEventListener.Get(btnGift002).onClick = gift002Click;
        UIEventListener.Get(btnGift003).onClick = gift003Click;
        UIEventListener.Get(btnPre).onClick = prePlayerSelect;
        UIEventListener.Get(btnNext).onClick = nextPlayerSelect;
        mtConfigs = GetComponentsInChildren<multyTransformConfig>();
        // Gifts are ordered 001, 003, 002 in both the slots and the list, so list entry i slides
        // to slot i.
        localPositions = new Vector3[3];
        localPositions[0] = btnGift001.transform.localPosition;
        localPositions[1] = btnGift003.transform.localPosition;
        localPositions[2] = btnGift002.transform.localPosition;
        btnGiftList.Add(btnGift001);
        btnGiftList.Add(btnGift003);
        btnGiftList.Add(btnGift002);
        for (int i = 0; i < lockPanels.Length ; i++)
        {
            // The colliders of every lock panel are gathered once here for updateLockState.
            colliderList.AddRange(lockPanels[i].GetComponentsInChildren<Collider>());
        }
    }

    public void updateLockState(int index)
    {
        // A match means the character is locked: lock panel colliders are disabled, the lock
        // button takes input, and lockButton_Listener gets the linked button. Otherwise the
        // colliders return, the lock hides, and the scenery listener opens level-up and saves the
        // index.
        for (int i = 0; i < lkInfos.Count; i++)
        {
            if (lkInfos[i].id == index)
            {
                for (int j = 0; j < colliderList.Count; j++ )
                {
                    colliderList[j].enabled = false;
                }

                btnLock.SetActive(true);
                btnLock.collider.enabled = true;
                lockButton_Listener.linkingButton = lkInfos[i].linkButton;
                return;
            }
        }
        for (int j = 0; j < colliderList.Count; j++)
        {
            colliderList[j].enabled = true;
        }

        btnLock.SetActive(false);
        cssListener.GotoLevelUpMenu();
        cssListener.SaveCharacterIndex();
    }

    // Update is called once per frame
    void Update()
    {
        // At most one entry is removed per frame, and the break leaves the loop before the shifted
        // list is indexed again.
        for (int i = 0; i < lkInfos.Count; i++)
        {
            // An id counts as unlocked once PlayerPrefs has the id followed by "Solve".
            if (PlayerPrefs.HasKey(lkInfos[i].id.ToString() + "Solve"))
            {
                int id = lkInfos[i].id;
                lkInfos.RemoveAt(i);
                cssListener.refetchUnLockStatement(id);
                break;
            }
        }
        // Once every gift is gone, the rest of Update is skipped.
        if (btnGiftList.Count == 0)
            return;

        if (PlayerPrefs.HasKey("GIFT01") && btnGift001.activeSelf)
        {
            btnGiftList.Remove(btnGift001);
            btnGift001.SetActive(false);
         
        }
        if (PlayerPrefs.HasKey("GIFT03") && btnGift003.activeSelf)
        {
            btnGiftList.Remove(btnGift003);
            btnGift003.SetActive(false);
        
        }
        if (PlayerPrefs.HasKey("GIFT02") && btnGift002.activeSelf)
        {
            btnGiftList.Remove(btnGift002);
            btnGift002.SetActive(false);
          
        }

      

        // Remaining gifts close the gaps. After GIFT01 is claimed, gift 003 moves to slot 0 and
        // gift 002 to slot 1, covering 15% of the distance each frame.
        for (int i = 0; i < btnGiftList.Count; i++)
        {
            btnGiftList[i].transform.localPosition = Vector3.Lerp(
                btnGiftList[i].transform.localPosition, localPositions[i], 0.15f
            );
        }
    }
    public void gift001Click(GameObject btn)
    {
        btnGift001.GetComponent<UIFadeManager>().btnClicked();

        showGift("GIFT01", "008");
    }
    public void gift002Click(GameObject btn)
    {
        btnGift002.GetComponent<UIFadeManager>().btnClicked();

        showGift("GIFT02", "009");
    }
    public void gift003Click(GameObject btn)
    {
        btnGift003.GetComponent<UIFadeManager>().btnClicked();

        showGift("GIFT03", "010");
    }
    /// <summary>
    /// Stores the gift name and product id in static fields, then leaves via Target with
    /// useAlphaBack set, so "GIFT" opens through the start menu manager.
    /// </summary>
    public void showGift(string giftName, string productId = "")
    {
        GiftCancelListener.backgroundName = giftName;
        GIFTRECEPT.productId = productId;
        useAlphaBack = true;
        targetMenu = "GIFT";
        ChartInOut("Target");
    }

    public void levelUpClick(GameObject btn)
    {
        useAlphaBack = true;
        btn.GetComponent<UIFadeManager>().btnClicked();
        targetMenu = "LEVELUP";
        ChartInOut("Target");
    }

    /// <summary>
    /// Lets other components choose the menu and the route, as AnimationButton_Click does.
    /// </summary>
    public void ChartInOut(bool alphaBack, string link)
    {
        targetMenu = link;
        useAlphaBack = alphaBack;
        ChartInOut("Target");
    }

    public void shopButtonClick(GameObject btn)
    {
        useAlphaBack = true;
        btn.GetComponent<UIFadeManager>().btnClicked();
        targetMenu = "IAP";
        ChartInOut("Target");
    }

    public void propButtonClick(GameObject btn)
    {
        useAlphaBack = true;
        // A null btn is tolerated, which addButtonListener relies on.
        if(btn && btn.GetComponent<UIFadeManager>())
        btn.GetComponent<UIFadeManager>().btnClicked();
        targetMenu = "Prop";
        ChartInOut("Target");
    }

    public void prePlayerSelect(GameObject btn)
    {
        cssListener.minusUpdateIndex();
    }
    public void nextPlayerSelect(GameObject btn)
    {
        cssListener.addUpdateIndex();
    }
    public void ChartClick(GameObject btn)
    {
        useAlphaBack = false;
        targetMenu = "Charts";
        ChartInOut("Target");
    }

    public void ChartInOut(string statement)
    {
        // Calls made during a running transition are ignored.
        if (needWait)
            return;

        if (statement == "Start" && linkMenu != string.Empty)
        {
            startGameMenuManager.instance.linkMenu = linkMenu;
            startGameMenuManager.instance.transitionInAll(1.0f);
            linkMenu = string.Empty;
            return;
            
        }

        needWait = true;
        for (int i = 0; i < mtConfigs.Length; i++)
        {
            mtConfigs[i].lerpToStatePointInTime(statement, 0.25f);
        }

        StartCoroutine(waitForEndMt(statement));
    }
    IEnumerator waitForEndMt(string statement)
    {

        // Leaving the linked menu happens before the wait. A local chart list is destroyed;
        // otherwise the start menu transitions out and useAlphaBack clears. The character view
        // then refreshes.
        if(statement == "Start")
        {
            if (!useAlphaBack)
            {
                Destroy(chartList);
            }
            else
            {
                startGameMenuManager.instance.transitionOutAll();
                useAlphaBack = false;
            }
            CharacterSelectionSceneryListener.instance.UpdateCharacter();
        }

        int index = 0;
        // Configs are awaited in order, with one extra frame after each.
        while (index < mtConfigs.Length)
        {
            while (mtConfigs[index].needWait) yield return null;
            index++;

            yield return null;
        }

        if (statement == "Target")
        {
            if (!useAlphaBack)
            {
                chartList = MenuLoader.getMyMenuLoader().loadMenuByResolutionAndName(targetMenu);
            }
            else
            {
                startGameMenuManager.instance.linkMenu = targetMenu;
                startGameMenuManager.instance.transitionInAll(1.0f);
            }

        }
        // Cleared only after the follow-up menu step, so new transitions wait for it too.
        needWait = false;
    }
}
