/*
 * Checks the tutorial, settings, prop slots, achievements, cameras, the coin counter and scene
 * set-up, mixing command-driven play with direct calls into components. Call and Field use
 * reflection to run engine message methods and read private fields. RunUntil steps single frames
 * for up to 3000 and fails if the condition never holds, and RunTo applies it to the game's own
 * distance count. StartWithProps writes the tutorial flag, the prop list, the prop counts and the
 * wave count before building, because the run's slots are laid out from them.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneTests : Play
{
	/// <summary>
	/// Invokes a parameterless instance method of any visibility by name, such as Start or Update,
	/// so engine callbacks can be run by hand. An unknown name makes GetMethod return null, and the
	/// call then throws.
	/// </summary>
	static void Call(object o, string method)
	{
		o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, null);
	}

	static object Field(object o, string field)
	{
		// Reads a non-public instance field by name. Public fields are not found with these flags.
		return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}

	static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }

	/// <summary>
	/// Passes when the two points are closer than the tolerance, and puts both points in the
	/// failure message.
	/// </summary>
	static void Near(Vector3 want, Vector3 got, float tolerance = 0.01f)
	{
		Assert.True(Vector3.Distance(want, got) < tolerance, "want " + want + " got " + got);
	}

	void RunUntil(System.Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++) Run("frames 1");
		Assert.True(done());
	}

	void RunTo(float distance) { RunUntil(() => DataManager.instance.getDistance() >= distance); }

	/// <summary>
	/// Added next to MoneyCountEvent to count addScore calls and keep the last sum.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public int scores, score;
		void addScore(int sum) { scores++; score = sum; }
	}

	void StartWithProps(string props, int magnets, int shields, int waves)
	{
		PlayerPrefs.SetInt("TrainOver", 1);
		PlayerPrefs.SetString("foreverData0", props);
		PlayerPrefs.SetInt("skill_magnet0propCount0", magnets);
		PlayerPrefs.SetInt("skill_shield0propCount0", shields);
		PlayerPrefs.SetInt("WaveCount", waves);
		Start();
		Run("frames 60", "click StartButton", "frames 60");
	}

	[Fact]
	public void TutorialLessonsHoldTheRunAndTheExitSavesAndStartsCoins()
	{
		Start();
		// The lessons come in the order up, down, left, right. The player stays stopped, and no
		// coins exist, until the last lesson is passed.
		string s = Run("frames 60", "click StartButton", "frames 60", "show");
		Assert.Contains("TrainTip: PUP", s);
		Assert.Contains("ArrowUp: arrow", s);
		Assert.Contains("player: stopped", s);
		s = Run("swipe up", "frames 60", "show");
		Assert.Contains("TrainTip: PDOWN", s);
		s = Run("swipe down", "frames 60", "swipe left", "frames 60", "show");
		Assert.Contains("TrainTip: PRIGHT", s);
		Assert.Null(Object.FindObjectOfType(typeof(CoinObject)));
		s = Run("swipe right", "frames 80", "show");
		// Passing the right lesson ends training: ReadyGo shows, the run starts, TrainUI is gone
		// and TrainOver is saved.
		Assert.Contains("ReadyGo: ReadyGo", s);
		Assert.Contains("player: running", s);
		Assert.DoesNotContain("[TrainUI]", s);
		Assert.Equal(1, PlayerPrefs.GetInt("TrainOver"));
		// Coins spawn only after training ends.
		Run("frames 20");
		Assert.NotNull(Object.FindObjectOfType(typeof(CoinObject)));
		// The Jump hint fades in, then must be gone after 10 more units of distance.
		RunUntil(() => GUIManager.instance.tutorialSprite.alpha > 0);
		Assert.Contains("HintSprite: Jump", Run("show"));
		RunTo(DataManager.instance.getDistance() + 10);
		Assert.DoesNotContain("HintSprite", Run("show"));
	}

	[Fact]
	public void SettingsVolumeBarsFollowThePointerAndAreSaved()
	{
		Start();
		string s = Run("frames 60", "click SettingsButton", "frames 30", "show");
		Assert.Contains("MusicVolume: bar 50%", s);
		// Each drag gives an x and a y. A y of 312 hits the music bar and 168 hits the effects
		// bar; an x of 100 sets 25% and 300 sets 75%.
		s = Run("drag 100 312", "drag 300 168", "show");
		Assert.Contains("MusicVolume: bar 25%", s);
		Assert.Contains("EffectsVolume: bar 75%", s);
		// Rebuilding reads both volumes back from the saved prefs.
		Start();
		s = Run("frames 60", "click SettingsButton", "frames 30", "show");
		Assert.Contains("MusicVolume: bar 25%", s);
		Assert.Contains("EffectsVolume: bar 75%", s);
	}

	[Fact]
	public void BoughtPropsShowInTheirSlotsAndTheWaveIsUsed()
	{
		// Shield is listed first, then magnet, with one wave. The slots therefore fill Place0 and
		// Place1, then the sword takes Place2, and with no speed prop there is no speed slot.
		StartWithProps("skill_shield0,skill_magnet0", 1, 2, 1);
		string s = Run("show");
		Assert.Contains("magnetCount: 1", s);
		Assert.Contains("shieldCount: 2", s);
		Assert.Contains("WaveCount: 1", s);
		Assert.Contains("Usemagnet: magnet <skill/magnet/skill_magnet", s);
		Assert.Null(GameObject.Find("speedSlot"));
		Near(Pos("Place0"), Pos("shieldSlot"));
		Near(Pos("Place1"), Pos("magnetSlot"));
		Near(Pos("Place2"), Pos("SwordButton"));
		// Using the sword spawns its wave, spends the last wave count and removes the button.
		s = Run("click SwordButton", "frames 5", "show");
		Assert.NotNull(GameObject.Find("SwordWave(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("WaveCount"));
		Assert.DoesNotContain("SwordButton", s);
	}

	[Fact]
	public void PropMenuSlotsShowTheHerosBoughtPropsAndCounts()
	{
		PlayerPrefs.SetString("foreverData0", "skill_magnet0");
		PlayerPrefs.SetInt("skill_magnet0propCount0", 3);
		Start();
		// Slot 0 shows hero 0's bought magnet with its count of 3. Slot 1 is empty, shown as a
		// blank "<>" with no count label.
		string s = Run("frames 60", "click HeroesButton", "frames 30", "click PropButton", "frames 60", "show");
		Assert.Contains("PropSlot0: + <skill/magnet/skill_magnet", s);
		Assert.Contains("PropCount0: 3", s);
		Assert.Contains("PropSlot1: + <>", s);
		Assert.DoesNotContain("PropCount1", s);
		// Back destroys the prop panel, and the start menu stays hidden.
		s = Run("click PropBack", "frames 60", "show");
		Assert.DoesNotContain("[Prop]", s);
		Assert.Contains("[StartMenu] hidden", s);
	}

	[Fact]
	public void DistanceAchievementUnlocksItsCoinItemAndIsSaved()
	{
		PlayerPrefs.SetInt("TrainOver", 1);
		Start();
		Run("frames 60", "click StartButton");
		// By distance 205, the Runner1 achievement is written to the prefs file as a tab-separated
		// string entry. The BigCoin unlocks and the score multiplier becomes 2.
		RunTo(205);
		Assert.Contains("s\tRunner1\tRunner1", File.ReadAllText(PlayerPrefs.path));
		Assert.Equal("BigCoin", Assert.Single(CoinCreater.unlockCoinList).name);
		Assert.Equal(2, MissionManager.instance.getScoreMultiplier());
	}

	[Fact]
	public void CamerasFollowTheIntroAndBlendToTheSpeedUpPoint()
	{
		PlayerPrefs.SetInt("TrainOver", 1);
		Start();
		// TestButton starts a run at once. Twenty frames in, the main camera sits at (0, 2.5, -7)
		// with a field of view over 70.
		Run("frames 60", "click TestButton", "frames 20");
		Near(new Vector3(0, 2.5f, -7), Camera.main.transform.localPosition, 0.05f);
		Assert.True(Camera.main.fieldOfView > 70);
		// After the intro, the intro camera sits on the player's CAMERA001 point and the view
		// narrows to 60.
		Run("frames 70");
		Transform player = GameObject.Find("Player").transform;
		Near(player.Find("CAMERA001").position, Pos("IntroCamera"));
		Assert.Equal(60, Camera.main.fieldOfView, 2);
		// Picks the SonPoint under the rig that is not the config's own.
		Transform son = null;
		foreach (Transform t in GameObject.Find("CameraRig").transform)
			if (t.name == "SonPoint" && t != CharacterConfig.instance.sonPoint) son = t;
		// The expected height is 2.5 - 5 * tan 10°, which is 2.5 - 0.882 ≈ 1.618, with the point 2
		// units ahead.
		Near(new Vector3(0, 2.5f - 5 * Mathf.Tan(10 * Mathf.Deg2Rad), 2), son.localPosition);
	}

	[Fact]
	public void EditorHelpersWorkAsTheEditorCallsThem()
	{
		Start();
		Run("frames 60", "click StartButton", "frames 30");
		Transform player = GameObject.Find("Player").transform;
		Vector3 recorded = player.Find("CameraPoint").position;
		// With isPlaying false, the components behave as they do in the editor. The finally block
		// restores it so later tests run in play mode.
		Application.isPlaying = false;
		try
		{
			GameObject go = new GameObject("Piece");
			SimpleLink link = go.AddComponent<SimpleLink>();
			// Builds a piece with points at z 0 and z 2 and its exit at z 4.
			for (int i = 0; i < 3; i++)
			{
				Transform p = new GameObject(i < 2 ? "Point" + i : "Exit").transform;
				p.parent = go.transform;
				p.localPosition = new Vector3(0, 0, 2 * i);
				if (i < 2) link.walkGuidarPoints.Add(p);
				else link.exits = new[] { p };
			}
			// RepeatLink adds one new link at the exit, so the new link's first point is at z 4
			// and its exit at z 8.
			link.RepeatLink();
			SimpleLink next = (SimpleLink)Assert.Single(link.exitLinks);
			Assert.NotEqual(link, next);
			Near(new Vector3(0, 0, 4), next.walkGuidarPoints[0].position);
			Near(new Vector3(0, 0, 8), next.exits[0].position);

			// Recreates the camera drop point where the player's CameraPoint was recorded during
			// play.
			AnimationCameraListener.instance.CreateCameraDropPoint();
			Near(recorded, AnimationCameraListener.instance.transform.Find("CameraPoint").position);

			Transform hair = player.Find("Hair");
			// The hair is moved away, so Update must put it back at (0, 1.7, -0.1).
			hair.localPosition = Vector3.one;
			Call(hair.GetComponent<HairLocalPosition_Listener>(), "Update");
			Near(new Vector3(0, 1.7f, -0.1f), hair.localPosition);

			// Instantiates the hero-selection scene held by the Heroes button and runs Start by
			// hand, which places the player at playerPosition. Preview then turns CharacterConfig
			// off, and Update applies later changes to the position, camera point and field of
			// view.
			GameObject scene = (GameObject)Object.Instantiate(GameObject.Find("HeroesButton").GetComponent<NewCharacterSelect_Trigger>().characterSelectScene);
			CharacterSelectionSceneryListener cs = scene.GetComponent<CharacterSelectionSceneryListener>();
			Call(cs, "Start");
			Near(cs.playerTransform.position, cs.playerPosition);
			cs.PreviewCharacter();
			Assert.False(CharacterConfig.instance.enabled);
			cs.playerPosition += Vector3.right;
			Call(cs, "Update");
			Near(cs.playerPosition, GameObject.Find("Knight_01(Clone)").transform.position);
			Near(cs.cameraTransform.position, Camera.main.transform.position);
			Assert.Equal(cs.fieldOfView, Camera.main.fieldOfView);
		}
		finally { Application.isPlaying = true; }
	}

	[Fact]
	public void CoinCounterAnimatesAddedCoinsAndSendsGameOverOnce()
	{
		PlayerPrefs.SetInt("TrainOver", 1);
		PlayerPrefs.SetString("foreverData0", "skill_magnet0");
		PlayerPrefs.SetInt("skill_magnet0propCount0", 1);
		Start();
		Run("frames 60", "click StartButton", "frames 20", "click Usemagnet");
		// The point field stays zero until a coin is counted and changes as it animates. Within 60
		// frames, upRange reaches at least 0.85.
		MoneyCountEvent mc = Camera.main.GetComponent<MoneyCountEvent>();
		Receiver r = mc.gameObject.AddComponent<Receiver>();
		Assert.Equal(Vector2.zero, (Vector2)Field(mc, "point"));
		RunUntil(() => DataManager.instance.getLevelCoins() > 0);
		Vector2 first = (Vector2)Field(mc, "point");
		Assert.NotEqual(Vector2.zero, first);
		Run("frames 60");
		Assert.True((float)Field(mc, "upRange") >= 0.85f);
		Assert.NotEqual(first, (Vector2)Field(mc, "point"));
		Assert.False(MoneyCountEvent.gameOver);
		// A bare item with a Shine child is handed to addCoin. The run then goes on until the
		// continue button appears.
		GameObject item = new GameObject("CoinItem");
		new GameObject("Shine").transform.parent = item.transform;
		mc.addCoin(item.transform);
		RunUntil(() => GameObject.Find("ContinueButton"));
		// Continuing ends the run with the Score panel and sets gameOver. A further GameOver call
		// must not send a second addScore, so exactly one call arrives, carrying 1.
		string s = Run("click ContinueButton", "frames 60", "show");
		Assert.Contains("[Score]", s);
		Assert.True(MoneyCountEvent.gameOver);
		mc.GameOver();
		Assert.Equal(1, r.scores);
		Assert.Equal(1, r.score);
	}

	[Fact]
	public void EnvironmentKeepsOneVariantAtRandom()
	{
		Start();
		Run("frames 20");
		// The fixed seed from Play makes the pick repeatable. Each environment keeps or loses its
		// trees and sky together, and exactly one environment keeps them.
		int kept = 0;
		foreach (string e in new[] { "Forest", "Desert", "Snow" })
		{
			bool trees = GameObject.Find(e + "Trees"), sky = GameObject.Find(e + "Sky");
			Assert.Equal(trees, sky);
			if (trees) kept++;
		}
		Assert.Equal(1, kept);
	}

	[Fact]
	public void TrainingLessonRefusesOtherInputsUntilTheAskedOne()
	{
		Start();
		// Before the up lesson is passed, down, left and right swipes are ignored, and the player
		// stays stopped in the middle lane.
		string s = Run("frames 60", "click StartButton", "frames 60", "swipe down", "swipe left", "swipe right", "frames 5", "show");
		Assert.Contains("TrainTip: PUP", s);
		Assert.Contains("player: stopped, lane middle", s);
		// At the left lesson, right and up swipes are refused too, and only left starts the run.
		s = Run("swipe up", "frames 60", "swipe down", "frames 60", "swipe right", "swipe up", "frames 5", "show");
		Assert.Contains("TrainTip: PLEFT", s);
		Assert.Contains("player: stopped, lane middle", s);
		s = Run("swipe left", "frames 5", "show");
		Assert.Contains("player: running, lane left", s);
	}

	[Fact]
	public void SkipEndsTrainingAndTheSavedEndSkipsItNextRun()
	{
		Start();
		Run("frames 60", "click StartButton");
		// The training item exists until Skip is pressed. Skipping starts the run, clears the
		// training objects and saves TrainOver, so the next build creates none of them.
		Assert.NotNull(GameObject.Find("TrainitemUp"));
		string s = Run("click SkipButton", "frames 100", "show");
		Assert.Contains("player: running", s);
		Assert.DoesNotContain("[TrainUI]", s);
		Assert.Null(GameObject.Find("TrainitemUp"));
		Assert.Equal(1, PlayerPrefs.GetInt("TrainOver"));
		Start();
		Run("frames 5");
		Assert.Null(GameObject.Find("TrainUI"));
		Assert.Null(GameObject.Find("TrainExit"));
	}

	[Fact]
	public void UsingTheLastOfAPropDeletesItAndMovesTheRestUp()
	{
		// The shield has one use. Using it starts the shield, drops it from foreverData0 and
		// zeroes its count, while magnet and sword each move up one place.
		StartWithProps("skill_shield0,skill_magnet0", 2, 1, 1);
		string s = Run("click Useshield", "frames 70", "show");
		Assert.DoesNotContain("Useshield", s);
		Assert.Contains("power-ups: shield", s);
		Assert.Equal("skill_magnet0", PlayerPrefs.GetString("foreverData0"));
		Assert.Equal(0, PlayerPrefs.GetInt("skill_shield0propCount0"));
		Near(Pos("Place0"), Pos("magnetSlot"));
		Near(Pos("Place1"), Pos("SwordButton"));
	}

	[Fact]
	public void VolumeBarsStayInTheirRange()
	{
		Start();
		// A drag far to the right stops music at 90%, and the drag left of the effects bar leaves
		// it at 50%. The drag at y 240 hits neither bar, and no SetMusic02 key is written.
		string s = Run("frames 60", "click SettingsButton", "frames 30", "drag 600 312", "drag -200 168", "drag 200 240", "show");
		Assert.Contains("MusicVolume: bar 90%", s);
		Assert.Contains("EffectsVolume: bar 50%", s);
		Assert.False(PlayerPrefs.HasKey("SetMusic02"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AchievementWaitsForItsMarkAndCountsOnce(bool savedBefore)
	{
		PlayerPrefs.SetInt("TrainOver", 1);
		// With or without Runner1 already saved, the achievement is not counted before distance
		// 200. After it, the achievement is counted exactly once, one coin is unlocked and no
		// Runner2 key exists.
		if (savedBefore) PlayerPrefs.SetString("Runner1", "Runner1");
		Start();
		Run("frames 60", "click StartButton");
		RunTo(195);
		Assert.Equal(0, MissionManager.instance.achieveMentCount);
		Assert.Empty(CoinCreater.unlockCoinList);
		RunTo(200);
		Run("frames 30");
		Assert.Equal(1, MissionManager.instance.achieveMentCount);
		Assert.Single(CoinCreater.unlockCoinList);
		Assert.Equal("Runner1", PlayerPrefs.GetString("Runner1"));
		Assert.False(PlayerPrefs.HasKey("Runner2"));
	}
}
