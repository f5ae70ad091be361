/// <summary>
/// Sound effect names; the members mix naming styles, so spell them exactly.
/// </summary>
public enum SoundEffects
{
	JumpSoundEffect,
	BOUNCE_EFFECT,
	BOSSATT_EFFECT,
	DragonScream,
	BUYSUCCESSEFFECT,
	READY_GO_EFFECT
}
