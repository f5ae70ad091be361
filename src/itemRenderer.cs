/*
 * Tracks which character the scroll view points at. It renders each panel's preview using the
 * panel's index, steps the index when the scroll view reports a range end, and saves the index
 * when the game menu raises gsEvent.
 */
using UnityEngine;

public class itemRenderer : MonoBehaviour
{
    public Camera uiCam;
    CharacterSelectionView csView;

    int characterIndex;
    bool needWait;

    EasyScrollView esView;
    public static itemRenderer instance;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        csView = GetComponent<CharacterSelectionView>();
        esView = GetComponent<EasyScrollView>();
        esView.orgEnd += new OnRangeEnd(OnRangeEnd);
        GAMEMENUBUTTONLISTENER.instance.gsEvent += SaveSelectedCharacter;
        RenderItems();
    }

    public void OnRangeEnd(float unitWidth)
    {
        // A positive width steps the index back one, and zero or negative steps it forward. From
        // index 0 with width 2, the result -1 clamps to 0.
        int sign = unitWidth > 0 ? -1 : 1;

        characterIndex += sign;
        characterIndex = Mathf.Clamp(characterIndex, 0, StaticData.instance.characterCount - 1);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void RenderItems()
    {
        GameObject[] cameras = csView.itemPanels;

        for (int i = 0; i < cameras.Length; i++)
        {
            CharacterSelcetInfo csInfo = cameras[i].GetComponent<CharacterSelcetInfo>();

            if (!csInfo) continue;

            // Panel i shows character i.
            csInfo.RenderItem(i);
        }
    }

    public void SaveSelectedCharacter()
    {
        DataManager.instance.setSelectedCharacter(characterIndex);
    }
}
