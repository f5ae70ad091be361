using UnityEngine;

/// <summary>
/// Menus are prefabs under Resources "UI/&lt;width&gt;x&lt;height&gt;/&lt;name&gt;", else "UI/&lt;name&gt;";
/// each loads as its own root, so a menu releases itself through transform.root.
/// </summary>
public class MenuLoader : MonoBehaviour {
	private static MenuLoader instance;
	
	void Awake(){
		instance = this;
	}
	
	public static MenuLoader getMyMenuLoader(){
		return instance;
	}
	
	public GameObject loadMenuByResolutionAndName(string menuName){
		Object prefab = Resources.Load("UI/" + Screen.width + "x" + Screen.height + "/" + menuName);
		if(prefab == null)
			prefab = Resources.Load("UI/" + menuName);
		GameObject menu = Instantiate(prefab) as GameObject;
		menu.name = menuName;
		return menu;
	}
}
