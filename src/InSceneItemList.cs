/*
 * Lays out the in-scene item buttons in purchase order. Start records the positionRecords
 * positions as slots. RankAsWhichBuyFirst then reads the selected character's saved item list and
 * moves each isiUses parent to the slot matching its place in that list, hiding any item that is
 * not listed. The sword goes to the slot after the last used one. deleteProp removes a saved entry
 * and ranks again with animated moves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InSceneItemList : MonoBehaviour
{
    #region 标记变量
    public Camera uiCam;
    
    public UIFadeManager goldIcon;

    public Transform sword;

    public InSceneItemUse[] isiUses;
    public Transform[] positionRecords;

    public static InSceneItemList instance;
    #endregion

    #region 台面接口
    /// <summary>
    /// Empty until Start fills it. lateRank waits on its length to know that Start has run.
    /// </summary>
    private Vector3[] positions = new Vector3[0];
    #endregion

    /// <summary>
    /// 是这个滑动表动画结束的时候横向坐标位置的标记点
    /// </summary>
    /// <returns></returns>
    public Vector3 getTargetScreenPoint()
    {
        // Screen point of the gold icon as seen by uiCam.
        return uiCam.WorldToScreenPoint(goldIcon.transform.position);
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

        // Takes a one-time snapshot of the world positions. Later moves use these stored values.
        positions = new Vector3[positionRecords.Length];
        for (int i = 0; i < positionRecords.Length; i++)
        {
            positions[i] = positionRecords[i].position;
        }

        RankAsWhichBuyFirst();
        // The sword is shown only when WaveCount is nonzero.
        sword.gameObject.SetActive(DataManager.instance.WaveCount != 0);
    }

    public void deleteProp(string refferName)
    {
        var characterID = DataManager.instance.getSelectedCharacter().ToString();
        foreverDataSaver.getMyDataSaver().deletePureData(refferName, characterID);
        StartCoroutine(lateRank());
    }

    IEnumerator lateRank()
    {
        while (positions.Length == 0)
            yield return null;
        RankAsWhichBuyFirst(true);
    }

    IEnumerator LerpToPointInTime(Transform source, Vector3 target, float time)
    {
        float preTime = 0;
        while (preTime < time)
        {
            float lerpValue = preTime / time;
            // Lerps from the current position with fraction preTime / time, so each frame covers a
            // larger share of the remaining gap. The fraction is 0 on the first frame.
            source.position = Vector3.Lerp(source.position, target, lerpValue);
            preTime += Time.deltaTime;
            yield return null;
        }
    }

    public void RankAsWhichBuyFirst(bool lerp = false)
    {
        if (!foreverDataSaver.getMyDataSaver())
            return;
        var characterID = DataManager.instance.getSelectedCharacter().ToString();
        List<string> reSequence = foreverDataSaver.getMyDataSaver().getDataList(characterID);
        float lastPosition = -1;
        for (int i = 0; i < isiUses.Length; i++)
        {
            bool clearActive = true;
            for (int j = 0; j < reSequence.Count; j++)
            {
                // Slot j belongs to the item at place j in the saved list. An item matches by its
                // first animSeriaze name.
                string s = foreverDataSaver.getMyDataSaver().getPureValue(j, characterID);
                if (isiUses[i].animSeriaze[0] == s)
                {
                    Transform tf = isiUses[i].transform.parent;
                    // An inactive parent is skipped for this j and matching goes on. If nothing
                    // else matches, clearActive stays true and the item stays hidden.
                    if (tf.gameObject.activeSelf == false) continue;

                    if (!lerp)
                        tf.position = positions[j];
                    else
                        StartCoroutine(LerpToPointInTime(tf, positions[j], 1.0f));

                    if (lastPosition < j) lastPosition = j;
                    clearActive = false;
                    break;
                }
            }

            // Items with no match in the saved list are hidden.
            isiUses[i].transform.parent.gameObject.SetActive(!clearActive);
        }

        // After a delete the sword moves even with nothing left, back to the first slot.
        if (lastPosition != -1 || lerp)
        {
            // The sword takes the slot after the highest one used. Items in slots 0 and 2 put the
            // sword at slot 3, so positions needs a slot beyond the last used one.
            if (!lerp)
                sword.position = positions[(int)lastPosition + 1];
            else
                StartCoroutine(LerpToPointInTime(sword, positions[(int)lastPosition + 1], 1.0f));
        }
    }

    public void HideSword()
    {
        sword.gameObject.SetActive(false);
    }

    public void ShowSword()
    {
        sword.gameObject.SetActive(true);
    }
}
