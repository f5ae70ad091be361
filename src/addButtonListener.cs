/*
 * Configures a prop slot from an item name. Names without an underscore show an empty slot with
 * the default icon. Other names set up a five-frame animation, show a stored count, and restart
 * the Start coroutine. Only empty slots open the Prop menu on click.
 */
using UnityEngine;

public class addButtonListener : PurchaseButton
{
    public Texture2D defaultIcon;
    public UILabel countLabel;
    public UISprite spriteBackGround;
    public string refferKey = "propCount";

    public void setAnimInfo(string refferName, int currentIndex)
    {
        UIFadeManager uifManager = GetComponent<UIFadeManager>();
    
        // Every '0' is removed first, so "a_b0" becomes "a_b".
        refferName = refferName.Replace("0",string.Empty);
        if(!refferName.Contains("_"))
        {
            countLabel.gameObject.SetActive(false);
            spriteBackGround.gameObject.SetActive(false);
            uifManager.time = -1;
            uifManager.btnClicked();
            uiTexture.mainTexture = defaultIcon;
            StopAllCoroutines();
            return;
        }
        countLabel.gameObject.SetActive(true);
        spriteBackGround.gameObject.SetActive(true);

        string[] strSplits = refferName.Split('_');

        // For "a_b", folderPath is "a/b/", the frames are "a_b0" to "a_b4", and the count key for
        // index 3 is "a_b0propCount3".
        folderPath = strSplits[0] + "/" + strSplits[1] + "/";
        animSeriaze = new string[5];
        for(int i = 0; i < animSeriaze.Length; i ++)
        {
            animSeriaze[i] = refferName + i.ToString();
        }

        int propCount = PlayerPrefs.GetInt(animSeriaze[0] + refferKey + currentIndex,0);

        countLabel.text = propCount.ToString();

        uifManager.time = 1;
        uifManager.OnDisable();
        StartCoroutine(Start());
    }

    void OnClick()
    {
        UIFadeManager uifManager = GetComponent<UIFadeManager>();
        // time -1 marks an empty slot; slots with any other time ignore clicks.
        if (uifManager && uifManager.time != -1)
            return;
        NewCharacterSelectionListener.instance.propButtonClick(null);
    }
}
