/*
 * Loads a texture named imagePath plus the selected character's prefab name up to its first
 * underscore, and puts it on this object's UITexture. A name like "Abc_1" yields "Abc".
 */
using UnityEngine;

public class ImageListener : MonoBehaviour
{
    public string imagePath;
    DataManager dataManager;
    UITexture uiTex;
    void Start()
    {
        dataManager = DataManager.instance;
        uiTex = GetComponent<UITexture>();

        int characterIndex = dataManager.getSelectedCharacter();
        string characterName = dataManager.getCharacterPrefab(characterIndex).name;

        int index = characterName.IndexOf("_");
        // A name with no underscore gives index -1, and Substring throws.
        characterName = characterName.Substring(0, index);

        Texture2D tex = Resources.Load(imagePath + characterName) as Texture2D;

        if (!tex || !uiTex) return;
        uiTex.mainTexture = tex;
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        System.GC.Collect();
    }
}
