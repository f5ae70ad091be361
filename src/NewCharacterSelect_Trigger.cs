/*
 * On click, transitions the start menu out and spawns the character selection scene. It does
 * nothing if there is no start menu manager.
 */
using UnityEngine;

public class NewCharacterSelect_Trigger : MonoBehaviour
{
    public GameObject characterSelectScene;
    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        startGameMenuManager startMenuManager = startGameMenuManager.instance;
        
        if (!startMenuManager)return;

        startMenuManager.transitionOutAll();
        Instantiate(characterSelectScene);
    }
}
