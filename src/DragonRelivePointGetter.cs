/*
 * Acts as the dragon's relive point getter and adds itself to the shared rpGetterList on Start.
 * updateReliveInfo re-seats its relive point on a given platform link and point index.
 * ResetPlatform places the dragon a fixed distance behind the current relive point. It walks back
 * across linked platforms while that distance is more than the points left on the current one,
 * then gives the platform and point index to DragonAutoMove.
 */
using UnityEngine;

public class DragonRelivePointGetter : RelivePointGetter
{
    #region 静态变量
    public static DragonRelivePointGetter drp_Instance;
    #endregion

    #region Mono函数
    void Awake()
    {
        drp_Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        rpGetterList.Add(this);
    }
    #endregion

    #region 自由函数
    public void updateReliveInfo(PlatformLink pLink, int index)
    {
        if (pLink == null)
            return;

        overideLink = pLink;
        startIndex = index;
        pointIndex = index;
        pLinkList.Clear();
        SetRelivePoint(pLink);
    } 

    public void ResetPlatform()
    {
        var currentRpGetter = CharacterReliveListener.instance.currentRpGetter;
        if (currentRpGetter == null)
            return;

        var pLink = currentRpGetter.transform.root.GetComponent<PlatformLink>();
        if (pLink == null)
            return;
        
        // 龙需要的值
        float passedDistance = ValidDatas.instance.dragonNearDistance; 
        
        //查找龙应该到达的距离点
        int objectPointDelta = Mathf.RoundToInt(passedDistance / pLink.pointStep) ;

        int index = currentRpGetter.reliveIndex;

        while (objectPointDelta > index) {         // 本平台对应的点在主角本平台对应点后面时
            objectPointDelta -= index ;            // 本平台对应的点变化，到主角的平台对应的那个点时，为0
            pLink = preConnectLink(pLink);         // 将平台转到主角的上一个平台
            if (pLink == null)
                return;
            index = pLink.walkGuidarPoints.Count  - 1;   //  将本平台的最大点记录为Index
        }
 
        // Worked example: dragonNearDistance 10 and pointStep 2 give 5 points back. With
        // reliveIndex 3, the loop leaves 2 and moves to the previous platform. If that platform
        // has 10 points, index is 9 and the dragon is placed at point 7.
        DragonAutoMove.dam_Instance.ResetDragon(pLink, index - objectPointDelta);
    }
    #endregion
}
