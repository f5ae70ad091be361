/*
 * Plays the runner game through text commands and checks its battle-related behaviour: reliving
 * after a crash, boss waves and their rewards, the game-over score and share screens, pausing, the
 * relive-point search over earlier links, boss-mode link routing, digit display and record
 * keeping. Most tests set PlayerPrefs values, call Start and then advance the game with Run, which
 * takes commands such as "frames N", "click Name", "swipe left" and "show", and search the text
 * that "show" returns. Drive steps one frame at a time until a condition holds, optionally
 * steering the hero around hazards. The tests read and change shared singletons such as
 * DataManager.instance, PlayerPrefs and ValidDatas.instance directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
	static PlayerControllerHelper Hero { get { return PlayerControllerHelper.instance; } }

	/// <summary>
	/// A menu counts as open when a game object of that name exists; the bool conversion turns a
	/// null result from Find into false.
	/// </summary>
	static bool Open(string menu) { return GameObject.Find(menu); }

	/// <summary>
	/// Sets TrainOver to 1 and the optional extra preference before Start, then waits 60 frames and
	/// clicks StartButton.
	/// </summary>
	void Begin(string key = null, int value = 0)
	{
		PlayerPrefs.SetInt("TrainOver", 1);
		if (key != null) PlayerPrefs.SetInt(key, value);
		Start();
		Run("frames 60", "click StartButton");
	}

	// Frames until the condition holds; with dodge it plays like a careful player: jumps pits and
	// speed-ups, leaves the lane of whatever kills.
	bool Drive(Func<bool> until, int frames, bool dodge = false, Action act = null)
	{
		// The condition is checked before every frame and once more on return, so a true result
		// means it held within the budget; for example, with 1500 frames the game advances at most
		// 1500 single frames.
		for (int f = 0; f < frames && !until(); f++)
		{
			if (dodge)
			{
				// Only the first AppearanceProbability found is looked at, and a speed-up pickup
				// is jumped over rather than avoided sideways.
				AppearanceProbability a = UnityEngine.Object.FindObjectOfType(typeof(AppearanceProbability)) as AppearanceProbability;
				if (a && a.powerUpType == PowerUpTypes.SpeedIncrease) Dodge(a.collider, true);
				// The bool test on each link skips destroyed links still in the list; a death
				// trigger named PitHole is jumped, and any other is avoided sideways.
				foreach (PlatformLink l in PlatformLink.linkList)
					if (l) foreach (DeathTrigger d in l.GetComponentsInChildren<DeathTrigger>()) Dodge(d.collider, d.name == "PitHole");
			}
			if (act != null) act();
			Run("frames 1");
		}
		return until();
	}

	/// <summary>
	/// Works from the hazard's offset to the hero. A jump is swiped only when the hazard is 3 to 8
	/// ahead in z and jpHeight is 0. A sideways dodge needs the hazard 2 to 12 ahead and within 1.5
	/// in x. For example, a wall 5 ahead at x offset 0.4, with the hero at x 0, gives "swipe left",
	/// because only a hero at x -1 or less swipes right.
	/// </summary>
	void Dodge(Collider c, bool jump)
	{
		Vector3 d = c.bounds.center - Hero.transform.position;
		if (jump && d.z > 3 && d.z < 8 && Hero.jpHeight == 0) Run("swipe up");
		else if (!jump && d.z > 2 && d.z < 12 && Mathf.Abs(d.x) < 1.5f) Run(Hero.transform.position.x > -1 ? "swipe left" : "swipe right");
	}

	[Fact]
	public void Relive_WithAnItem_PutsThePlayerBackBeforeTheCrash()
	{
		// One relive item is in stock, and the hero is driven without dodging until the
		// ContinueGame menu opens.
		Begin("ResurrectionNumber", 1);
		Assert.True(Drive(() => Open("ContinueGame"), 1500));
		Run("frames 20");
		string dead = Run("show");
		Assert.Contains("player: stopped", dead);
		Assert.Contains("Life2: heart", dead);
		Assert.DoesNotContain("Life3", dead);
		DataManager dm = DataManager.instance;
		// Distance and score are read at the crash so that the relive can be shown to leave them
		// unchanged.
		int distance = dm.getDistance(), score = dm.getScore(true);
		RelivePointGetter getter = CharacterReliveListener.instance.currentRpGetter;
		Assert.IsType<obstaclePointGetter>(getter);
		// The crash point must lie 0 to 2 units past the relive node the getter chose on the
		// current platform.
		float crash = Hero.transform.position.z, least = crash, node = Hero.CurrentPlatform.walkGuidarPoints[getter.reliveIndex].position.z;
		Assert.InRange(crash - node, 0, 2);
		Run("click ReliveButton");
		// While the test waits for the game to become active again, least keeps the smallest z
		// reached. That z must fall between the node minus turnBackDistance and 2 units short of
		// the crash.
		Assert.True(Drive(() => { least = Mathf.Min(least, Hero.transform.position.z); return GameManager.instance.isGameActive(); }, 60));
		Assert.InRange(least, node - ValidDatas.instance.turnBackDistance, crash - 2);
		Assert.Equal(distance, dm.getDistance());
		Assert.Equal(score, dm.getScore(true));
		// The getter no longer exists after the relive, so its bool test is false.
		Assert.False(getter);
		// The dragon must end up behind the hero by at least dangerousDistance and at most
		// dragonNearDistance.
		Assert.InRange(Hero.transform.position.z - DragonAutoMove.dam_Instance.transform.position.z, PlayerPowerUpListener.instance.dangerousDistance, ValidDatas.instance.dragonNearDistance);
		Run("frames 20");
		Assert.Contains("player: running", Run("show"));
		Assert.True(Hero.transform.position.z > least);
		// The relive used up the single item.
		Assert.Equal(0, PlayerPrefs.GetInt("ResurrectionNumber"));
	}

	[Fact]
	public void BossBattle_WavesShedTheEscorts_ThenTheBeatOutScreenCredits()
	{
		// Three waves are preset, and the hero dodges hazards until BossTip appears.
		Begin("WaveCount", 3);
		Assert.True(Drive(() => Open("BossTip"), 2500, true));
		Run("frames 20");
		Assert.Contains("Round: 1", Run("show"));
		Boss01_AI_Listener boss = Boss01_AI_Listener.instance;
		// Escorts are counted as boss children named Escort(Clone); there are three when the boss
		// arrives.
		Func<int> escorts = () => Array.FindAll(boss.GetComponentsInChildren<Transform>(), t => t.name == "Escort(Clone)").Length;
		Assert.Equal(3, escorts());
		Assert.True(Drive(() => boss.isAIStarted, 300, true));
		Assert.True(Drive(() => UnityEngine.Object.FindObjectOfType(typeof(ATT01_AI_Listener)), 300, true));
		Assert.True(Drive(() => GameObject.Find("Foe(Clone)"), 300, true));
		Assert.True(BossModeExit.bossBattle);
		// Each step of this drive also clicks SwordButton and runs 10 more frames, until no escort
		// is left. The three kills then use up all three waves.
		Assert.True(Drive(() => escorts() == 0, 300, true, () => Run("click SwordButton", "frames 10")));
		Assert.Equal(3, DataManager.instance.KillCount);
		Assert.Equal(0, DataManager.instance.WaveCount);
		Assert.True(Drive(() => Open("Boss_BeatOut"), 600, true));
		Run("frames 20");
		string s = Run("show");
		// The first win credits 100 coins and 1 diamond. The trailing newline keeps a longer
		// number such as 1000 from matching.
		Assert.Contains("BossCoin: 100\n", s);
		Assert.Contains("BossDiamond: 1\n", s);
		// The beaten boss must face along +z.
		Assert.True(boss.transform.forward.z > 0.9f);
		Assert.True(Drive(() => !BossModeExit.bossBattle, 600, true));
		// Leaving boss mode gives the hero back its full top speed.
		Assert.Equal(Hero.maxSpeed, Hero.maxForwardSpeed);
		Assert.True(Drive(() => PlayerPrefs.GetInt("TotalDiamond") == 1, 600, true));
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
		// The bool test waits for the boss object to be destroyed; afterwards at most four links
		// may remain.
		Assert.True(Drive(() => !boss, 1000, true));
		Assert.True(PlatformLink.linkList.Count <= 4);
		// Setting WaveCount again starts a second round. Its rewards are 200 coins and 2 diamonds,
		// which bring the totals to 3 diamonds and 100 + 200 = 300 coins.
		PlayerPrefs.SetInt("WaveCount", 3);
		Assert.True(Drive(() => Open("BossTip"), 2500, true));
		Run("frames 20");
		Assert.Contains("Round: 2", Run("show"));
		boss = Boss01_AI_Listener.instance;
		Assert.True(Drive(() => boss.isAIStarted && escorts() == 0, 900, true, () => Run("click SwordButton", "frames 10")));
		Assert.True(Drive(() => Open("Boss_BeatOut"), 600, true));
		Run("frames 20");
		s = Run("show");
		Assert.Contains("BossCoin: 200\n", s);
		Assert.Contains("BossDiamond: 2\n", s);
		Assert.True(Drive(() => PlayerPrefs.GetInt("TotalDiamond") == 3, 600, true));
		Assert.Equal(300, PlayerPrefs.GetInt("TotalCoins"));
	}
	[Fact]
	public void GameOver_ShowsTheRun_SharesTheCapture_AndKeepsTheRecords()
	{
		Begin();
		Assert.True(Drive(() => Open("ContinueGame"), 1500));
		// No relive item was preset, so clicking ReliveButton leaves the hero stopped and the menu
		// open. ContinueButton then ends the run.
		Run("frames 20", "click ReliveButton", "frames 20");
		Assert.Contains("player: stopped", Run("show"));
		Assert.True(Open("ContinueGame"));
		Run("click ContinueButton");
		Assert.True(Drive(() => Open("Score"), 200));
		Run("frames 20");
		DataManager dm = DataManager.instance;
		// The score and coins read here must appear both on the score screen and later in the
		// records.
		int score = dm.getScore(true), coins = dm.getLevelCoins();
		string s = Run("show");
		// The first finished game counts as a new record.
		Assert.Contains("Title: NewRecord\n", s);
		Assert.Contains("ScoreDigits: " + score + "\n", s);
		Assert.Contains("DistanceDigits: " + dm.getDistance() + "\n", s);
		Assert.Contains("CoinDigits: " + coins + "\n", s);
		Assert.Contains("DiamondDigits: 0\n", s);
		Assert.Contains("MultiplierDigits: " + (int)MissionManager.instance.getScoreMultiplier() + "\n", s);
		Run("click ShareButton");
		Assert.True(Drive(() => Open("Share"), 100));
		Run("frames 20", "click WeChatButton");
		Assert.Contains("ShareStatus: ShareDone", Run("show"));
		// The share is checked through the text written to Social.outbox, which must mention
		// WEIXIN.
		Assert.Contains("WEIXIN", File.ReadAllText(Social.outbox));
		Run("click ShareClose");
		Assert.True(Drive(() => Open("Score") && !Open("Share"), 100));
		// Going through the menu to the records screen must show this run as the best score, the
		// most coins and the only game played, with total coins equal to this run's coins.
		Run("frames 20", "click MenuButton", "frames 100", "click RecordsButton", "frames 30");
		s = Run("show");
		Assert.Contains("BestScore: " + score + "\n", s);
		Assert.Contains("MostCoins: " + coins + "\n", s);
		Assert.Contains("GamesPlayed: 1\n", s);
		Assert.Contains("TotalCoins: " + coins + "\n", s);
	}

	[Fact]
	public void Pause_HoldsTheRun_AndContinueBringsThePanelsBack()
	{
		Begin("ResurrectionNumber", 1);
		Run("frames 100");
		// Panel positions are stored before pausing, to check that the panels slide outward and
		// later come back to exactly these places.
		Transform left = GameObject.Find("LeftPanel").transform, right = GameObject.Find("RightPanel").transform;
		Vector3 l = left.position, r = right.position;
		Run("click PauseButton", "frames 30");
		// The z position taken after pausing must not change over the next 60 frames.
		float z = Hero.transform.position.z;
		Run("frames 60");
		string s = Run("show");
		Assert.Contains("[ContinueGame]", s);
		Assert.Contains("player: paused", s);
		Assert.Equal(z, Hero.transform.position.z);
		Assert.True(left.position.x < l.x && right.position.x > r.x);
		// While paused, ReliveButton and a swipe must have no effect: the item count stays 1, and
		// after continuing the hero is still in the middle lane.
		Run("click ReliveButton", "swipe left");
		Assert.Equal(1, PlayerPrefs.GetInt("ResurrectionNumber"));
		Run("click ContinueButton", "frames 40");
		s = Run("show");
		Assert.DoesNotContain("[ContinueGame]", s);
		Assert.Contains("player: running, lane middle", s);
		// Exactly one entry of ScreenRoot.all may be named BattleProp after continuing.
		Assert.Single(ScreenRoot.all, m => m.name == "BattleProp");
		Assert.True(Hero.transform.position.z > z);
		Assert.Equal(l, left.position);
		Assert.Equal(r, right.position);
	}
	[Fact]
	public void RelivePoint_StepsBackOverEarlierLinks()
	{
		Begin();
		// The game runs until a link named Jump(Clone) is in the link list.
		Assert.True(Drive(() => PlatformLink.linkList.Exists(k => k.name == "Jump(Clone)"), 600));
		PlatformLink jump = PlatformLink.linkList.Find(k => k.name == "Jump(Clone)");
		// pointIndex and reliveLink are private, so they are read through reflection.
		FieldInfo index = typeof(RelivePointGetter).GetField("pointIndex", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo link = typeof(RelivePointGetter).GetField("reliveLink", BindingFlags.NonPublic | BindingFlags.Instance);
		// back distance -> links passed, link and node the relive lands on (the getter stands at Jump's node 2)
		var cases = new List<(float, string, string, int)> { (2, "", "Jump", 1), (4, "", "Jump", 0), (44, "PowerUp", "PowerUp", 0), (20, "PowerUp", "PowerUp", 12), (60, "PowerUp Coins", "Coins", 12), (400, "PowerUp Coins Start", null, 2) };
		// For each back distance, a new getter is placed at node 2 of the Jump link and given one
		// frame. For example, back 60 passes PowerUp and Coins and lands on Coins at node 12,
		// while back 400 passes back to Start, finds no link and reports index 2.
		foreach (var (back, passed, at, node) in cases)
		{
			ValidDatas.instance.turnBackDistance = back;
			GameObject g = new GameObject("Getter");
			g.transform.parent = jump.transform;
			g.transform.position = jump.walkGuidarPoints[2].position;
			RelivePointGetter rp = g.AddComponent<RelivePointGetter>();
			Run("frames 1");
			// The names of the passed links, stripped of "(Clone)" and joined by spaces, are
			// compared; the string is empty when the relive stays on Jump.
			Assert.Equal(passed, string.Join(" ", rp.pLinkList.ConvertAll(k => k.name.Replace("(Clone)", ""))));
			PlatformLink found = (PlatformLink)link.GetValue(rp);
			Assert.Equal(at, found ? found.name.Replace("(Clone)", "") : null);
			Assert.Equal(node, (int)index.GetValue(rp));
			// reliveIndex stays 2 in every case, which is the node the getter stands at.
			Assert.Equal(2, rp.reliveIndex);
		}
		// The previous link is set from the hero's platform before a getter goes back, and the
		// drive then waits up to 400 frames for isGoing to clear.
		PlatformLink.currentPrePlatform = RelivePointGetter.preConnectLink(Hero.CurrentPlatform);
		RelivePointGetter getter = UnityEngine.Object.FindObjectOfType(typeof(RelivePointGetter)) as RelivePointGetter;
		getter.GoBack();
		Assert.True(Drive(() => !getter.isGoing, 400));
	}

	[Fact]
	public void BossMode_RoutesEntranceArenaAndExit()
	{
		// Start is called without Begin, so StartButton is not clicked and no frames pass.
		Start();
		BossListener bl = BossListener.instance;
		PlatformLink road = PlatformLink.linkList[0], marked = new GameObject("V_Road").AddComponent<PlatformLink>(), end = new GameObject("Road_ED").AddComponent<PlatformLink>();
		// Outside boss mode, no link is redirected.
		Assert.Null(bl.getTargetLink(road));
		bl.enterBossMode();
		// In boss mode, a Road_ED link gives null, while an ordinary road leads to the entrance
		// first.
		Assert.Null(bl.getTargetLink(end));
		Assert.Same(bl.bossSceneEntrance, bl.getTargetLink(road));
		// A link whose team list holds V_ names leads to the arena, and the call drops the leading
		// V_A and V_B, leaving Coins and V_C.
		marked.teamNameList.AddRange(new[] { "V_A", "V_B", "Coins", "V_C" });
		Assert.Same(bl.bossScenePlayingPlatform, bl.getTargetLink(marked));
		Assert.Equal(new[] { "Coins", "V_C" }, marked.teamNameList.ToArray());
		Boss01_AI_Listener boss = Boss01_AI_Listener.instance;
		Assert.True(boss);
		// Once the arena has been reached, the plain road also leads to the arena, and the boss
		// instance stays the same.
		Assert.Same(bl.bossScenePlayingPlatform, bl.getTargetLink(road));
		Assert.Same(boss, Boss01_AI_Listener.instance);
		bl.exitBossMode();
		// After exiting, the road leads to the exit once and then to nothing.
		Assert.Same(bl.bossSceneExit, bl.getTargetLink(road));
		Assert.Null(bl.getTargetLink(road));
	}

	[Fact]
	public void ShowNumber_RightAlignsDigits_HidingUnusedSlots_AndKeepingTheLowest()
	{
		UISprite[] four = new UISprite[4], three = new UISprite[3];
		for (int i = 0; i < 4; i++) four[i] = new GameObject("D" + i).AddComponent<UISprite>();
		for (int i = 0; i < 3; i++) three[i] = new GameObject("E" + i).AddComponent<UISprite>();
		TotalScore ts = new TotalScore();
		// The digits are right-aligned. 42 in four slots fills the last two and hides the first
		// two. 7 then hides the third slot again. 12345 in three slots keeps only the lowest
		// digits, 345.
		ts.ShowNumber(42, four);
		Assert.Equal(new[] { false, false, true, true }, Array.ConvertAll(four, d => d.gameObject.activeSelf));
		Assert.Equal("42", four[2].spriteName + four[3].spriteName);
		ts.ShowNumber(7, four);
		Assert.Equal(new[] { false, false, false, true }, Array.ConvertAll(four, d => d.gameObject.activeSelf));
		Assert.Equal("7", four[3].spriteName);
		ts.ShowNumber(12345, three);
		Assert.Equal("345", string.Concat(Array.ConvertAll(three, d => d.gameObject.activeSelf ? d.spriteName : "-")));
	}

	[Fact]
	public void Records_OnlyRise_AndAWorseRunIsNoNewRecord()
	{
		// The stored records have a high score and distance far above any run, 3 as the most
		// coins, 4 games played and 10 total coins.
		PlayerPrefs.SetInt("HighScore", 99999);
		PlayerPrefs.SetInt("FarthestDistance", 99999);
		PlayerPrefs.SetInt("MaxCoinCount", 3);
		PlayerPrefs.SetInt("PlayCount", 4);
		PlayerPrefs.SetInt("TotalCoins", 10);
		Start();
		DataManager dm = DataManager.instance;
		// A run with 7 coins leaves score and distance at 99999, raises the most coins from 3 to 7
		// and the play count from 4 to 5, and makes the total 10 + 7 = 17.
		dm.addLevelCoins(7);
		dm.saveRecords();
		Assert.Equal(99999, dm.getHighScore());
		Assert.Equal(99999, dm.getFarthestDistance());
		Assert.Equal(7, dm.getMaxCoinCount());
		Assert.Equal(5, dm.getPlayCount());
		Assert.Equal(17, dm.getTotalCoins());
		// Because this run sets no record, the game-over name is plain GameOver.
		Assert.Equal("GameOver", GameTime_Listener.instance.getGameOverName());
	}
}
