/*
 * Plays one effect at a time on this object's AudioSource: each call swaps in the clip for the
 * effect and restarts it, so a new effect cuts off the one playing. Other scripts reach it through
 * the static instance set in Awake.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;
	
	public AudioClip jumpClip;
	public AudioClip girlJumpClip;
	public AudioClip bounceClip;
	public AudioClip bossAttackClip;
	public AudioClip dragonScreamClip;
	public AudioClip buySuccessClip;
	public AudioClip readyGoClip;
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Plays the effect at the saved effect volume (second volume bar); isGirl picks the girl's jump voice.
	/// </summary>
	public void playSoundEffect(SoundEffects effect, bool isGirl = false)
	{
		AudioClip clip = null;
		// An effect with no case here leaves clip null.
		switch (effect)
		{
		case SoundEffects.JumpSoundEffect: clip = isGirl ? girlJumpClip : jumpClip; break;
		case SoundEffects.BOUNCE_EFFECT: clip = bounceClip; break;
		case SoundEffects.BOSSATT_EFFECT: clip = bossAttackClip; break;
		case SoundEffects.DragonScream: clip = dragonScreamClip; break;
		case SoundEffects.BUYSUCCESSEFFECT: clip = buySuccessClip; break;
		case SoundEffects.READY_GO_EFFECT: clip = readyGoClip; break;
		}
		audio.clip = clip;
		audio.volume = PlayerPrefs.GetFloat("SetMusic02", 0.5f);
		audio.Play();
	}
}
