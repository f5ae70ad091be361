/*
 * Lets the player rename the selected character. A click fades the name card and focuses the
 * input. Submitting checks the text against a blocked-word list loaded from a text asset, then
 * saves it to StaticData and PlayerPrefs.
 */
using UnityEngine;

public class NameCard_Panel : MonoBehaviour
{
    public UIInput name_Input;
    public UIFadeManager uif_NameCard;

    public static NameCard_Panel instance;

    public TextAsset smartWordAsset;
    string[] smartWords;
    void Awake()
    {
        instance = this;
        // Splitting on both '\n' and '\r' and dropping empty entries handles either line ending.
        smartWords = smartWordAsset.text.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    public bool attachSmartWord(string targetName)
    {
        for (int i = 0; i < smartWords.Length; i++)
        {
            // Containment in either direction counts, so input that is only part of a listed word
            // is blocked too.
            if (targetName.Contains(smartWords[i]) || smartWords[i].Contains(targetName))
                return true;
        }
        return false;
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(uif_NameCard.gameObject).onClick = nameChange_Btn;
        UIEventListener.Get(name_Input.gameObject).onSubmit = nameInput_Submit;
    }

    public void UpdateCharacterInfo(int characterIndex)
    {
        name_Input.text = StaticData.instance.getCharacterTitle(characterIndex);
    }

    public void nameChange_Btn(GameObject btn)
    {
        if (uif_NameCard.isFading) return;

        uif_NameCard.btnClicked();

        name_Input.selected = true;
    }
    public void nameInput_Submit(GameObject btn)
    {
        string inputText = name_Input.text;
        int characterIndex = itemManager.characterId;


        // Empty or blocked input restores the stored title in the field and shows a toast.
        if (string.IsNullOrEmpty(inputText))
        {
            UpdateCharacterInfo(characterIndex);
            AndroidAlerts.Instance.AlertToast("名称不可为空");
            return;
        }

        if (attachSmartWord(inputText))
        {
            UpdateCharacterInfo(characterIndex);
            AndroidAlerts.Instance.AlertToast("您输入的名称包含敏感词汇，请重新输入");
            return;
        }

        StaticData.instance.setTitle(characterIndex, inputText);

        string urlEscapeString = WWW.EscapeURL(inputText);

        // The stored value is URL-escaped and keyed by character index.
        PlayerPrefs.SetString("CharacterName" + characterIndex.ToString(), urlEscapeString);
    }
}
