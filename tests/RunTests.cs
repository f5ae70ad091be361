/*
 * Plays the running game through the Play base and checks movement, coins, power-ups, trips and
 * tilt steering. Results are compared against the player's position, the HUD dump from "show" and
 * the singletons the game exposes. Begin skips the tutorial, grants each listed prop with one use,
 * optionally builds with tilt steering and starts a run. RunTo then steps one frame at a time
 * until the player passes a z mark. Num pulls numbers out of the dump so they can be compared with
 * DataManager and the helpers, and H and P fetch the current helper and listener instances on
 * every access.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RunTests : Play
{
	static PlayerControllerHelper H { get { return PlayerControllerHelper.instance; } }
	static PlayerPowerUpListener P { get { return PlayerPowerUpListener.instance; } }

	/// <summary>
	/// Matches the label, an optional colon, a space and a signed decimal, then parses it with the
	/// invariant culture. For "Coins: 17" and label "Coins" it returns 17. A missing label leaves
	/// the group empty, and float.Parse throws.
	/// </summary>
	static float Num(string show, string label)
	{
		return float.Parse(Regex.Match(show, label + @":? (-?[\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	void RunTo(float z)
	{
		// Stops after 2000 frames even if the mark is not reached. Callers then fail on their own
		// asserts rather than here.
		for (int i = 0; i < 2000 && H.transform.position.z < z; i++) Run("frames 1");
	}

	void Begin(bool tilt = false, params string[] props)
	{
		// TrainOver marks the tutorial done, so the start button begins the run.
		PlayerPrefs.SetInt("TrainOver", 1);
		PlayerPrefs.SetString("foreverData0", string.Join(",", props));
		foreach (string p in props) PlayerPrefs.SetInt(p + "propCount0", 1);
		// The auto-use list is static and would otherwise carry props from one test to the next.
		autoUsePropOnAwake.seriazeList.Clear();
		// Tilt applies only while the stage builds. The flag is then reset, so later builds run
		// without it.
		Stage.tiltSteering = tilt;
		Stage.Build();
		Stage.tiltSteering = false;
		Run("frames 30", "click StartButton", "frames 20");
	}

	static string CoinLane(string piece)
	{
		// Skips destroyed links, which compare as false, and reads the x of the piece's first
		// coin. Below -1 is left, above 1 is right and anything else is middle, so a coin at x =
		// -2 gives "left".
		float x = PlatformLink.linkList.Find(l => l && l.name == piece + "(Clone)").GetComponentInChildren<CoinObject>().transform.position.x;
		return x < -1 ? "left" : x > 1 ? "right" : "middle";
	}

	[Fact]
	public void RunTrackChangesLanesJumpsSlidesAttacksAndReachesTheTube()
	{
		Start();
		// Skip on the tutorial leaves the player stopped until StartButton is pressed.
		Assert.Contains("player: stopped", Run("frames 60", "click SkipButton", "frames 30", "show"));
		string s = Run("click StartButton", "frames 40", "swipe left", "frames 10", "show");
		Assert.Contains("player: running, lane left", s);
		// Eight frames into a jump, the height must exceed 1.
		Assert.True(Num(Run("swipe up", "frames 8", "show"), "height") > 1);
		Run("frames 50", "swipe down");
		Assert.True(PlayerController.instance.IsSliding);
		Run("frames 50", "tap");
		Assert.True(H.IsAttacking);
		// The lane changes and the jump at these z marks take the player through the track to the
		// Tube piece, where the player must end centred at offset 0.00.
		RunTo(198);
		Run("swipe right", "swipe right");
		RunTo(249);
		Run("swipe up");
		RunTo(283);
		Assert.Equal("Tube(Clone)", H.CurrentPlatform.name);
		Assert.Contains("player: running, lane middle (0.00)", Run("show"));
		Vector3 p = H.transform.position;
		// The camera must be 5 to 10 units behind, the shadow level with the player to one
		// decimal, and the sky sphere 30 to 60 units ahead.
		Assert.InRange(p.z - Camera.main.transform.position.z, 5, 10);
		Assert.Equal(p.z, ShadowListener.instance.transform.position.z, 1);
		Assert.InRange(SkySphereFollow.instance.transform.position.z - p.z, 30, 60);
	}

	[Fact]
	public void CoinsAreTakenOnContactAndByMagnetAndShowOnTheHud()
	{
		PlayerPrefs.SetInt("TotalDiamond", 3);
		Begin(false, "skill_magnet0");
		// Moves into the lane of the Coins piece's first coin so the coins are taken by touch.
		// Between 8 and 10 must be counted by z 112.
		string lane = CoinLane("Coins");
		if (lane != "middle") Run("swipe " + lane);
		RunTo(112);
		int contact = DataManager.instance.getLevelCoins();
		Assert.InRange(contact, 8, 10);
		// Moves two lanes toward the side opposite the power-up piece's coin, then turns on the
		// magnet. The magnet must add at least 7 more coins by z 150.
		string other = CoinLane("PowerUp") == "left" ? "right" : "left";
		Run("swipe " + other, "swipe " + other, "click Usemagnet");
		RunTo(150);
		string s = Run("show");
		Assert.Contains("power-ups: magnet", s);
		// The HUD must match DataManager, and the score must exceed the distance plus 10 for each
		// contact coin.
		Assert.True(Num(s, "Coins") >= contact + 7);
		Assert.Equal(DataManager.instance.getLevelCoins(), Num(s, "Coins"));
		Assert.Equal(DataManager.instance.getScore(true), Num(s, "Score"));
		Assert.True(Num(s, "Score") > Num(s, "distance") + 10 * contact);
		// Diamonds show the saved 3, and no enemy has been killed.
		Assert.Equal(3, Num(s, "Diamonds"));
		Assert.Equal(0, Num(s, "Kills"));
	}

	[Fact]
	public void PowerUpsFromPropsAndTheTrackShowTimersAndTheGaugeSkillRunsOnDoubleTap()
	{
		// The speed prop is used by itself at the start, so it has no button and takes timer slot
		// 0. The magnet waits for its button and takes slot 1.
		Begin(false, "skill_speed0", "skill_magnet0");
		string s = Run("show");
		Assert.Contains("speed-up", s);
		Assert.Contains("Timer0Icon: <skill/speed/", s);
		Assert.DoesNotContain("Usespeed", s);
		s = Run("click Usemagnet", "frames 20", "show");
		Assert.Contains("power-ups: magnet", s);
		Assert.Contains("Timer1Icon: <skill/magnet/", s);
		Assert.DoesNotContain("Usemagnet", s);
		RunTo(112);
		// The track places one AppearanceProbability object ahead, between z 119 and 160. By z 165
		// it has been destroyed.
		AppearanceProbability placed = Object.FindObjectOfType(typeof(AppearanceProbability)) as AppearanceProbability;
		Assert.InRange(placed.transform.position.z, 119, 160);
		Assert.Contains("SkillGauge: gauge", Run("show"));
		// The gauge is full at this point, and a double tap starts the skill, which then has to
		// wait.
		Assert.Equal(1, BattlePropBlood.instance.A1_03.fillAmount);
		Run("doubletap", "frames 5");
		Assert.True(BattlePropBlood.instance.NeedWait);
		RunTo(165);
		Assert.False(placed);
	}

	[Fact]
	public void TripSlowsThePlayerBringsTheChaserAndEnds()
	{
		// With tilt steering, the left swipe below takes the player past x = -2.5 and trips it.
		Begin(true);
		GameManager.instance.activatePowerUp(PowerUpTypes.None, true);
		// No chaser appears before the trip.
		Assert.DoesNotContain("chaser", Run("frames 30", "show"));
		string s = Run("swipe left", "show");
		Assert.True(H.transform.position.x < -2.5f);
		Assert.Contains("tripped", s);
		// While tripped, the speed equals tripSpeed and the chaser value reads 9 to 11.
		Assert.Equal(H.tripSpeed, Num(s, "speed"));
		Assert.InRange(Num(s, "chaser"), 9, 11);
		// The trip is given tripTime * 50 frames, plus 10 extra frames for it to end and restore
		// maxSpeed.
		s = Run("frames " + (int)(P.tripTime * 50 + 10), "show");
		Assert.DoesNotContain("tripped", s);
		Assert.Equal(H.maxSpeed, Num(s, "speed"));
		Assert.True(P.coinDouble);
		s = Run("swipe left", "show");
		Assert.Contains("tripped", s);
		Assert.True(Num(s, "speed") < H.maxSpeed);
		// Forty speed-ups bring the chaser in during the second trip. The run ends with the
		// continue prompt while the player is still tripped.
		for (int i = 0; i < 40; i++) DragonAutoMove.dam_Instance.speedUp();
		s = Run("frames " + (int)(P.tripTime * 50 + 60), "show");
		Assert.Contains("[ContinueGame]", s);
		Assert.Contains("tripped", s);
	}

	[Theory]
	[InlineData(PowerUpTypes.CoinMagnet, "skill_magnet0")]
	[InlineData(PowerUpTypes.Invincibility, "skill_shield0")]
	[InlineData(PowerUpTypes.SpeedIncrease, "skill_speed0")]
	public void PowerUpLastsItsTimeLengthenedByItsLevel(PowerUpTypes type, string item)
	{
		// Owning the item at level 1 for hero 0 lengthens its time. With every base time cut to
		// 0.2, the power-up must still run after 80 frames, with 1 to 10 percent left, and be gone
		// 10 frames later.
		PlayerPrefs.SetInt(item + "Character0", 1);
		Begin();
		P.magnetTime = P.defineTime = P.speedUpTime = 0.2f;
		GameManager.instance.activatePowerUp(type, true);
		Run("frames 80");
		Assert.InRange(P.mtPercent(type), 0.01f, 0.1f);
		Run("frames 10");
		Assert.Equal(0, P.mtPercent(type));
		Assert.Contains("power-ups: none", Run("show"));
	}

	[Theory]
	[InlineData(PowerUpTypes.CoinMagnet)]
	[InlineData(PowerUpTypes.Invincibility)]
	public void RetakingARunningPowerUpKeepsItOnAndAddsItsTime(PowerUpTypes type)
	{
		Begin();
		// Taking the same power-up again 25 frames in adds its time. It must still be on, with its
		// effect visible, at frame 75, and off by frame 105.
		P.activatePowerUp(type, 1);
		Run("frames 25");
		P.activatePowerUp(type, 1);
		Run("frames 50");
		Assert.True(type == PowerUpTypes.CoinMagnet ? P.IsMagneting : P.isInvincible);
		Assert.True((type == PowerUpTypes.CoinMagnet ? PlayerController.instance.magnetEffect : PlayerController.instance.shieldEffect).activeSelf);
		Assert.Contains("power-ups: none", Run("frames 30", "show"));
	}

	[Fact]
	public void AShieldRunOutDuringABoostEndsWithIt()
	{
		Begin();
		// The shield's short time runs out during the boost, yet the shield is still on after 30
		// frames. It goes off together with the boost by frame 70.
		P.activatePowerUp(PowerUpTypes.Invincibility, 0.2f);
		P.activatePowerUp(PowerUpTypes.SpeedIncrease, 1);
		Run("frames 30");
		Assert.True(P.isInvincible);
		Run("frames 40");
		Assert.False(P.isSpeedingUp);
		Assert.False(P.isInvincible);
	}

	[Fact]
	public void FullTimerRowHoldsAPowerUpUntilASlotFrees()
	{
		Begin();
		// Three power-ups fill the timer row. Once the short magnet ends, the row still reports no
		// room, so a new magnet waits and only starts within 30 frames, when a slot frees.
		P.activatePowerUp(PowerUpTypes.CoinMagnet, 0.2f);
		P.activatePowerUp(PowerUpTypes.Invincibility, 2);
		P.activatePowerUp(PowerUpTypes.SpeedIncrease, 2);
		while (P.IsMagneting) Run("frames 1");
		Assert.False(InSceneItemTimeList.instance.CanUseItem);
		P.activatePowerUp(PowerUpTypes.CoinMagnet, 1);
		Assert.False(P.IsMagneting);
		Run("frames 30");
		Assert.True(P.IsMagneting);
		string s = Run("show");
		foreach (string t in new[] { "magnet", "shield", "speed" }) Assert.Contains("<skill/" + t + "/", s);
	}

	[Fact]
	public void TiltMapsToALaneOffsetAndLaneChangesStopAtTheSides()
	{
		Begin(true);
		// Each row pairs a tilt with the expected HorMove. A tilt of 0.05 is ignored and gives 0,
		// 0.3 gives 1, -0.2 gives -0.5, and -3 stops at -2.
		float[,] cases = { { 0.05f, 0 }, { 0.3f, 1 }, { -0.2f, -0.5f }, { -3, -2 } };
		for (int i = 0; i < cases.GetLength(0); i++)
		{
			Run("tilt " + cases[i, 0].ToString(CultureInfo.InvariantCulture), "frames 1");
			Assert.Equal(cases[i, 1], H.HorMove, 3);
		}
		// Held at that small tilt, the actual offset settles on 0 within 40 frames and stays
		// there.
		Run("tilt 0.05", "frames 40");
		Assert.Equal(0, H.RealHorMove);
		Run("frames 1");
		Assert.Equal(0, H.RealHorMove);
		// Rebuilt without tilt, three right swipes from the middle stop at the right side, 2.00,
		// which equals MaxRange.
		Begin();
		Assert.Contains("lane right (2.00)", Run("swipe right", "swipe right", "swipe right", "frames 20", "show"));
		Assert.Equal(H.MaxRange, H.HorMove);
	}

	[Fact]
	public void DoubleCoinsCountEachCoinTwice()
	{
		Begin();
		// With the None activation plus the magnet, the Coins piece is emptied by z 111 and 20
		// coins are counted.
		GameManager.instance.activatePowerUp(PowerUpTypes.None, true);
		GameManager.instance.activatePowerUp(PowerUpTypes.CoinMagnet, true);
		RunTo(111);
		PlatformLink coins = PlatformLink.linkList.Find(l => l && l.name == "Coins(Clone)");
		Assert.Empty(coins.GetComponentsInChildren<CoinObject>());
		Assert.Equal(20, DataManager.instance.getLevelCoins());
	}

	[Theory]
	[InlineData(PowerUpTypes.Invincibility)]
	[InlineData(PowerUpTypes.SpeedIncrease)]
	public void ShieldAbsorbsATripAndSpeedUpIgnoresIt(PowerUpTypes type)
	{
		// A shield takes the trip and is used up. A speed-up ignores the trip and stays on.
		Begin(true);
		GameManager.instance.activatePowerUp(type, true);
		string s = Run("frames 5", "swipe left", "show");
		Assert.DoesNotContain("tripped", s);
		Assert.Equal(type == PowerUpTypes.SpeedIncrease, P.isSpeedingUp);
		Assert.False(P.isInvincible);
	}
}
