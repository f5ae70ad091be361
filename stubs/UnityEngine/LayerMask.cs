// Stand-in for the engine's layer table.
namespace UnityEngine
{
	/// <summary>
	/// Fixed layer table that NameToLayer searches.
	/// </summary>
	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Protect", "Coin" };

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
	}
}
