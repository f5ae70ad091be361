// Stand-in for the engine's animation clip: a named length; keys are not kept.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}
}
