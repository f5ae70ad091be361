/*
 * Runs a character selection scene in two modes. In the editor, when not playing, Start copies the
 * camera and player anchor poses into editable fields, and Update writes those fields back to the
 * anchors, the main camera and a spawned preview clone every frame. At play time, Start saves the
 * main camera pose, moves the camera to the camera anchor, reads the saved character index and
 * spawns that character. FixedUpdate turns the character by drag input, and the add and minus
 * methods step through the characters. OnDestroy puts the camera back to its saved pose.
 */
using System.Collections;
using UnityEngine;

[ExecuteInEditMode]  
public class CharacterSelectionSceneryListener : MonoBehaviour
{
    public GameObject selectionEffect;

    //预览人物时的缩放大小
    public Vector3 characterLocalScale = new Vector3(1, 1, 1);

	public GameObject defaultPreviewPlayer;
    protected Vector3 preCameraPos;
    protected Quaternion preCameraRot;
    protected float preFieldOfView;

    [Range(0, 180)]
    public float fieldOfView = 60;
    /// <summary>
    /// Degrees of turn per pixel of horizontal drag. FixedUpdate rotates by -sensitiveAngle *
    /// dragX, so at 0.1 a 50 pixel drag to the right turns the character 5 degrees about negative
    /// Y.
    /// </summary>
    public float sensitiveAngle = 0.1f;

    public Vector3 cameraPosition;
    public Vector3 cameraAngles;
    public Vector3 playerPosition;
    public Vector3 playerAngles;

    public Transform playerTransform;
    public Transform cameraTransform;

    /// <summary>
    /// Static handle set in Awake, so the last instance to wake up is the one it holds.
    /// </summary>
    public static CharacterSelectionSceneryListener instance;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Index into StaticData.instance.characterPrefab. Most methods reduce it modulo characterCount
    /// before using it.
    /// </summary>
    protected int currentIndex = 0;

    /// <summary>
    /// The single spawned model. UpdateCharacter destroys it before it spawns the next one.
    /// </summary>
    protected GameObject currentCharacter;
    protected Vector3 preMousePosition;

    // Use this for initialization
    void Start()
    {
        if (Application.isPlaying == false)
        {
            // Seeds the editable fields from the anchors, so Update's per-frame write-back starts
            // from the poses the anchors already have.
            cameraPosition = cameraTransform.position;
            cameraAngles = cameraTransform.eulerAngles;

            playerPosition = playerTransform.position;
            playerAngles = playerTransform.eulerAngles;
            return;
        }

        if (ThemePanelListener.themePanel)
            ThemePanelListener.themePanel.alpha = 0;

        // CameraController is turned off while the main camera is posed for selection. The
        // camera's pose is saved first so that OnDestroy can restore it.
        CameraController.instance.enabled = false;
        //主摄像机复位
        preCameraPos = Camera.main.transform.position;
        preCameraRot = Camera.main.transform.rotation;
        preFieldOfView = Camera.main.fieldOfView;

        Camera.main.transform.position = cameraTransform.position;
        Camera.main.transform.rotation = cameraTransform.rotation;
        Camera.main.fieldOfView = fieldOfView;
        
        // Starts from the saved selection. UpdateCharacter wraps it modulo characterCount.
        currentIndex = DataManager.instance.getSelectedCharacter();
        UpdateCharacter();

        MenuLoader.getMyMenuLoader().loadMenuByResolutionAndName("CharacterSelectionNew");
    }

    protected void Update()
    {
        if (Application.isPlaying == false)
        {
            // The editor preview only runs after PreviewCharacter has spawned a copy. Unity names
            // instantiated copies with a "(Clone)" suffix, and that name is what Find looks for.
            GameObject previewCharacter = GameObject.Find(defaultPreviewPlayer.name + "(Clone)");
            if (previewCharacter == null)
                return;

            // The fields drive the anchors, and the camera and clone follow the anchors, so
            // editing a field in the Inspector moves all of them live.
            cameraTransform.position = cameraPosition;
            cameraTransform.eulerAngles = cameraAngles;
            playerTransform.position = playerPosition;
            playerTransform.eulerAngles = playerAngles;

            Camera.main.transform.position = cameraTransform.position;
            Camera.main.transform.rotation = cameraTransform.rotation;
            Camera.main.fieldOfView = fieldOfView;

            previewCharacter.transform.position = playerTransform.position;
            previewCharacter.transform.rotation = playerTransform.rotation;
            previewCharacter.transform.localScale = characterLocalScale;
        }
        // A press on a frame with no fixed step is recorded here, so the turn starts from it.
        else if (Input.GetMouseButtonDown(0))
            preMousePosition = Input.mousePosition;
    }

    void FixedUpdate()
    {
        if (Application.isPlaying == false)
            return;
        // There is nothing to turn until UpdateCharacter has spawned a character.
        if (currentCharacter == null)
            return;

        #region 角色旋转
        float dragX = 0;
        // On Android the drag is the first touch's delta while that touch moves. On other
        // platforms it is the mouse movement since the last sample.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount != 0)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Moved)
                    dragX = touch.deltaPosition.x;
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
                preMousePosition = Input.mousePosition;
            if (Input.GetMouseButton(0))
            {
                // Resampling after each read makes each fixed step rotate by the movement since
                // the previous step, not since the press.
                dragX = (Input.mousePosition - preMousePosition).x;
                preMousePosition = Input.mousePosition;
            }
        }

        currentCharacter.transform.Rotate(0, -sensitiveAngle * dragX, 0);
        #endregion
    }

    public void UpdateCharacter()
    {
        // Wraps the index before it is used as a prefab index. With characterCount 4, an index of
        // 5 becomes 1.
        currentIndex = currentIndex % StaticData.instance.characterCount; 
        // Tells the level board, the name card and the lock-state panel about the index, waiting
        // for each of them to exist first.
        StartCoroutine(lateUpdateLevelBoard());
        // The old model is removed at once, before the new one appears at the same anchor.
        DestroyImmediate(currentCharacter);
        currentCharacter = Instantiate(StaticData.instance.characterPrefab[currentIndex], playerTransform.position, playerTransform.rotation) as GameObject;

        currentCharacter.transform.localScale = characterLocalScale;

        /// 羽翼添加
        currentCharacter.SendMessage("updateWingState", currentIndex, SendMessageOptions.DontRequireReceiver);

        PlayerAnimation tempAnimation = currentCharacter.GetComponent<PlayerAnimation>();
        // The effect plays before the null check below, so it also plays for prefabs that have no
        // PlayerAnimation.
        BeingHitEffect.instance.PlayEffectObject(selectionEffect, playerTransform);

        if (tempAnimation == null)
            return;

        tempAnimation.idle();
    }

    protected IEnumerator lateUpdateLevelBoard()
    {
        // Each wait polls once per frame until that singleton exists, so the three updates always
        // happen in this order.
        while (levelDetermine.instance == null)
            yield return null;
        levelDetermine.instance.bindCharacterIndex(currentIndex);

        while (NameCard_Panel.instance == null)
            yield return null;
        NameCard_Panel.instance.UpdateCharacterInfo(currentIndex);

        while (NewCharacterSelectionListener.instance == null)
            yield return null;
        NewCharacterSelectionListener.instance.updateLockState(currentIndex);
    }

    public void addUpdateIndex()
    {
        // Steps forward with wrap-around. With 3 characters, index 2 becomes 0.
        currentIndex++;
        currentIndex = currentIndex % StaticData.instance.characterCount;
        UpdateCharacter();
    }

    public void minusUpdateIndex()
    {
        // Steps back. From 0 the index becomes -1 and is replaced by characterCount - 1, because
        // C# % keeps the sign and would leave -1.
        currentIndex--;
        if (currentIndex < 0)
            currentIndex = StaticData.instance.characterCount - 1;
        currentIndex = currentIndex % StaticData.instance.characterCount; 
        UpdateCharacter();
    }

    public void SaveCharacterIndex()
    {
        // Stores the wrapped index through DataManager. Start reads it back the next time this
        // scene opens.
        currentIndex = currentIndex % StaticData.instance.characterCount; 
        DataManager.instance.setSelectedCharacter(currentIndex);
    }

    public void GotoLevelUpMenu()
    {
        currentIndex = currentIndex % StaticData.instance.characterCount;
        // Passes the chosen index on through the static itemManager.characterId.
        itemManager.characterId = currentIndex;
    }

    public void refetchUnLockStatement(int id)
    {
        ///当前角色被解锁了
        if (id == currentIndex)
        {
            UpdateCharacter();
        }
    }

    protected void OnDestroy()
    {
        // When the scene is torn down the main camera may already be gone, and in the editor Start
        // saved no pose, so the restore is skipped.
        if (Camera.main == null || Application.isPlaying == false)
            return;
        Camera.main.transform.position = preCameraPos;
        Camera.main.transform.rotation = preCameraRot;
        Camera.main.fieldOfView = preFieldOfView;
        // Removes the spawned model along with the scene.
        DestroyImmediate(currentCharacter);
    }

    [ContextMenu("预览")]
    public void PreviewCharacter()
    {
        // Editor context action. It spawns the preview clone that Update then keeps posed, and
        // disables the first CharacterConfig it finds.
        Instantiate(defaultPreviewPlayer, playerTransform.position, playerTransform.rotation);
        CharacterConfig cConfig = FindObjectOfType(typeof(CharacterConfig)) as CharacterConfig;
        if (cConfig != null)
            cConfig.enabled = false;
    }
}
