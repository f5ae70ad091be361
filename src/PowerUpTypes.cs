/// <summary>
/// The power-ups PlayerController switches effects for; None has no effect object there.
/// </summary>
public enum PowerUpTypes
{
	None,
	CoinMagnet,
	Invincibility,
	SpeedIncrease
}
