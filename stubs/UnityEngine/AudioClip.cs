// Stand-in for the engine's audio clip: a named sound that is never heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
