/*
 * Shows countdown panels for active power-ups. Start saves each listener panel's position as a
 * target slot and parks the panel at panelStartPosition_X. When a panel is free, addItem waits
 * until Start has run, then gives the first unused listener the tip info for the type and the slot
 * numbered by the count of panels in use. EndUse removes a panel and restarts placeSubliment,
 * which slides the remaining panels, in list order, into slots 0, 1 and so on to close the gap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Display data for one power-up type. GetPutInfo returns the first entry whose puTypes matches.
/// </summary>
[System.Serializable]
public class powerUpTipInfo
{
    public string folderPath;
    public string[] seriazeNames;
    public PowerUpTypes puTypes;
}


public class InSceneItemTimeList : MonoBehaviour
{
    public static InSceneItemTimeList instance;
    #region 标记变量
    private Transform[] timeCountPanels;
    public Inscene_Item_TimeListener[] iitListeners;
    public powerUpTipInfo[] putInfos;
    #endregion

    #region 台面变量
    public float panelStartPosition_X = -120f;
    public float sublimentTime = 0.25f;
    private Vector3[] targetPoints = new Vector3[0];
    //transform get first, powerUp info get later
    private List<Inscene_Item_TimeListener> USING_IITLIST = new List<Inscene_Item_TimeListener>();
    #endregion

    #region niu
    public powerUpTipInfo GetPutInfo(PowerUpTypes puTypes)
    {
        for (int i = 0; i < putInfos.Length; i++)
        {
            if (putInfos[i].puTypes == puTypes)
                return putInfos[i];
        }
        // Null when no entry has that type.
        return null;
    }
    
    public Inscene_Item_TimeListener GetIitListener()
    {
        for (int i = 0; i < iitListeners.Length; i++)
        {
            // Returns the first listener whose isUsing is false, or null when all are in use.
            if (!iitListeners[i].isUsing) return iitListeners[i];
        }
        return null;
    }
    #endregion

    #region MonoFunc
    void Awake()
    {
        instance = this;
    }

    public bool CanUseItem 
    {
        // True while fewer panels are in use than exist. Both addItem and PlayerPowerUpListener
        // check it.
        get {return USING_IITLIST.Count < iitListeners.Length; } 
    }

    void Start()
    {
        timeCountPanels = new Transform[iitListeners.Length];
        targetPoints = new Vector3[timeCountPanels.Length];
        for (int i = 0; i < targetPoints.Length; i++)
        {
            timeCountPanels[i] = iitListeners[i].transform;
            Vector3 targetPoint = timeCountPanels[i].position;
            targetPoints[i] = targetPoint;
            // The target keeps the original position and only the panel moves. A panel at (40,
            // 200, 0) records that point and is placed at (-120, 200, 0).
            targetPoint.x = panelStartPosition_X;
            timeCountPanels[i].position = targetPoint;
        }
    }
    #endregion

    #region CoroutineFunc
    public void addItem(PowerUpTypes puTypes)
    {
        if (!CanUseItem) return;

        StartCoroutine(lateAddItem(puTypes));
    }

    IEnumerator lateAddItem(PowerUpTypes puTypes)
    {
        //wait for Start Execute
        while (targetPoints.Length == 0)
            yield return null;

        powerUpTipInfo putInfoSet = GetPutInfo(puTypes);
        Inscene_Item_TimeListener UnusedIITListener = GetIitListener();
        // The slot is picked by the count in use, so with two panels in use the new one gets
        // targetPoints[2].
        Vector3 targetPoint = targetPoints[USING_IITLIST.Count];
        UnusedIITListener.copyAnimInfo(putInfoSet, targetPoint);
        USING_IITLIST.Add(UnusedIITListener);
    }

    public void EndUse(Inscene_Item_TimeListener iitListener)
    {
        USING_IITLIST.Remove(iitListener);
        // Also stops any lateAddItem still waiting on this component, as well as an earlier
        // placeSubliment.
        StopAllCoroutines();
        StartCoroutine(placeSubliment());
    }

    IEnumerator placeSubliment()
    {
        int index  = 0;
        while (index < USING_IITLIST.Count)
        {
            // Each panel must first reach its own target before it is slid into the freed slot.
            while (!USING_IITLIST[index].hasReachedTarget) 
                yield return null;
            float preTime = 0;
            while (preTime < sublimentTime)
            {
                // Same easing as the lerp, with fraction preTime / sublimentTime. At 0.25 each
                // panel takes about a quarter second, one after another.
                float lerpValue = preTime / sublimentTime;
                USING_IITLIST[index].transform.position = 
                    Vector3.Lerp(USING_IITLIST[index].transform.position, targetPoints[index], lerpValue);
                preTime += Time.deltaTime;
                yield return null;
            }
            index ++;
            yield return null;
        }
    }
    #endregion
}
