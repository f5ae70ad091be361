// Stand-in for the engine's key codes (the arrow keys the scripts read).
namespace UnityEngine
{
	public enum KeyCode { UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }
}
