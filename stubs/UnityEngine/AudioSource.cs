// Stand-in for the engine's audio source: keeps clip, volume and play state; silent.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = clip != null; }
	}
}
