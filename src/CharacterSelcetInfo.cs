/*
 * Shows one character's preview model and name in a selection panel. It also wires a level-up
 * button that, after its fade ends, stores the character index and opens the "PropsGroove" menu.
 */
using UnityEngine;
using System.Collections;

public class CharacterSelcetInfo : MonoBehaviour
{
    public Collider backGround;
    public UILabel nameLabel;
    public GameObject skillSelect;
    public GameObject skillLevelUp;
    public GameObject CharacterPoint;
    GameObject previewModel;

    bool needWait;

    int characterIndex;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(skillLevelUp).onClick = skillLevelUpClick;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void RenderItem(int index)
    {
        // Removes the previous preview so each panel holds only one model.
        DestroyImmediate(previewModel);

        GameObject prefab = StaticData.instance.getCharacterPrefab(index);

        Vector3 pos = CharacterPoint.transform.position;
        Quaternion rot = CharacterPoint.transform.rotation;

        previewModel = Instantiate(prefab, pos, rot) as GameObject;

        Transform[] allTransforms = previewModel.GetComponentsInChildren<Transform>(true);
        // The true argument includes inactive children, so the whole hierarchy lands on the Player
        // layer.
        for (int i = 0; i < allTransforms.Length; i++) allTransforms[i].gameObject.layer = LayerMask.NameToLayer("Player");
        previewModel.transform.localScale *= ValidDatas.instance.preViewScale;
        // Scale and forward offset come from ValidDatas and are applied after spawning at
        // CharacterPoint.
        previewModel.transform.position += ValidDatas.instance.preViewDistance * previewModel.transform.forward;
        previewModel.transform.parent = transform;

        PlayerAnimation anim = previewModel.GetComponent<PlayerAnimation>();
        anim.idle();
        nameLabel.text = StaticData.instance.getCharacterTitle(index);
        characterIndex = index;
    }

    public void skillLevelUpClick(GameObject btn)
    {
        // needWait blocks repeated clicks until the coroutine finishes.
        if (needWait) return;
        needWait = true;
        StartCoroutine(waitUntilUnFading("PropsGroove"));
    }

    IEnumerator waitUntilUnFading(string linkMenu)
    {
        UIFadeManager uifManager = skillLevelUp.GetComponent<UIFadeManager>();
        if (!uifManager) yield break;

        // Starts the button fade, and the loop below waits for it to finish before linking.
        uifManager.btnClicked();

        while (uifManager.isFading) yield return null;

        needWait = false;

        itemManager.characterId = characterIndex;
        startGameMenuManager.instance.linkMenu = linkMenu;
        startGameMenuManager.instance.transitionInAll(1.0f);
    }
}
