/*
 * Drives the start menu, hero screens, shop, purchase pop-up and daily tasks through the Play
 * base, which gives each test its own prefs file and random seed, builds the stage with Start and
 * feeds text commands to Run. The "show" command returns a text dump of the visible panels, and
 * the tests search that dump. Saved state is written to PlayerPrefs before Start, because the
 * stage reads it while building, and read back afterwards to check what the menus stored.
 * Assert.False or Assert.Null on a Unity object checks that it has been destroyed. One test serves
 * the network time from a local HTTP listener.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MenuLinksFadeInReleaseAndTipShows()
	{
		Start();
		// After 9 frames the Records panel is partway through its fade-in, so its alpha must lie
		// between hidden and full. Thirty more frames finish the fade.
		Run("frames 60", "click RecordsButton", "frames 9");
		UIPanel records = GameObject.Find("Records").GetComponent<UIPanel>();
		Assert.InRange(records.alpha, 0.05f, 0.5f);
		Run("frames 30");
		Assert.Equal(1, records.alpha);
		Assert.Null(GameObject.Find("Tasks"));
		// Back destroys the panel rather than hiding it, so the next check treats the old
		// reference as a dead Unity object.
		Run("click RecordsBack", "frames 30");
		Assert.False(records);
		// Clicking Shop twice within 5 frames must not leave a second shop behind. After 200
		// frames the dump must show only the start menu, with no Records or IAP section.
		string s = Run("click ShopButton", "frames 5", "click ShopButton", "frames 20", "click ShopBack", "frames 200", "show");
		Assert.Contains("[StartMenu]\n  StartButton: Start\n", s);
		Assert.DoesNotContain("[Records]", s);
		Assert.DoesNotContain("[IAP]", s);
		// The doubled "Tip:" is expected: the dump prints the label name and a colon before the
		// label's text, which itself begins with "Tip:".
		Assert.Contains("Tip: Tip: swipe up to jump", s);
		Assert.Contains("Theme: Forest run", s);
		Assert.Contains("[ThemePanel] hidden", Run("click StartButton", "frames 20", "show"));
	}

	[Fact]
	public void HeroShowsTurnsIsChosenAndListPages()
	{
		Start();
		// Opening Heroes hides the start menu and shows the first hero, turned to face 180
		// degrees.
		string s = Run("frames 60", "click HeroesButton", "frames 30", "show");
		Assert.Contains("Portrait: <Portraits/Knight>", s);
		Assert.Contains("NameInput: [Knight]", s);
		Assert.Contains("hero view: Knight_01, facing 180\n", s);
		Assert.Contains("[StartMenu] hidden", s);
		// A drag of 100 turns the hero model by 10 degrees, from 180 to 170.
		Assert.Contains("hero view: Knight_01, facing 170\n", Run("drag 100", "show"));
		// NextHero swaps the model and saves the new index at once, so SelectedCharacter already
		// reads 1.
		s = Run("click NextHero", "frames 5", "show");
		Assert.Contains("hero view: Archer_02, facing 180\n", s);
		Assert.DoesNotContain("Knight_01", s);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCharacter"));
		// PrevHero goes back to Knight, so the chart opens with SelectedCharacter 0 and lists Mage
		// as hero 2.
		Run("click PrevHero", "frames 5", "click ChartButton", "frames 40");
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedCharacter"));
		Assert.Contains("HeroName2: Mage", Run("show"));
		Transform view = GameObject.Find("ChartView").transform;
		float x = view.position.x;
		// The swipe, a 40-frame press and a tap page the chart list. The view must end exactly 1.5
		// units left of where it started, to three decimals.
		Run("swipe left");
		Input.SetMouseButton(0, true);
		Run("frames 40");
		Input.SetMouseButton(0, false);
		Run("frames 1", "tap", "frames 40");
		Assert.Equal(x - 1.5f, view.position.x, 3);
		// After leaving the chart and returning to the start menu, the saved choice reads 1, and
		// reopening Heroes shows Archer.
		Assert.Contains("[StartMenu]\n  StartButton", Run("click ChartBack", "frames 40", "click ReturnButton", "frames 30", "show"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCharacter"));
		s = Run("click HeroesButton", "frames 30", "show");
		Assert.Contains("Portrait: <Portraits/Archer>", s);
		Assert.Contains("hero view: Archer_02", s);
		// Levelling up skill 2 in the chart opens the upgrades groove and sets
		// itemManager.characterId to 2.
		s = Run("click ChartButton", "frames 40", "click SkillLevelUp2", "frames 40", "show");
		Assert.Contains("GrooveTitle: Skill upgrades", s);
		Assert.Contains("GrooveFrame: frame", s);
		Assert.Equal(2, itemManager.characterId);
	}

	[Fact]
	public void RenamedHeroKeepsItsTitle()
	{
		Start();
		// Typing into NameInput renames hero 0. The title changes in StaticData, and the save key
		// holds the text with its space written as "+".
		Run("frames 60", "click HeroesButton", "frames 30", "click NameCard", "frames 20", "type NameInput Bolt Star");
		Assert.Equal("Bolt Star", StaticData.instance.getCharacterTitle(0));
		Assert.Equal("Bolt+Star", PlayerPrefs.GetString("CharacterName0"));
		// Once another hero is shown, the input ignores clicks, so typing Merlin leaves hero 0's
		// title untouched.
		Assert.Equal("NameInput takes no clicks now", Run("click PrevHero", "frames 5", "type NameInput Merlin").Trim());
		Assert.Equal("Bolt Star", StaticData.instance.getCharacterTitle(0));
		// A second Start rebuilds the stage from the same prefs file, which shows that the name is
		// read back from storage.
		Start();
		Assert.Contains("NameInput: [Bolt Star]", Run("frames 60", "click HeroesButton", "frames 30", "show"));
	}

	[Fact]
	public void ShopPacksStayUnpaid()
	{
		Start();
		// Set before opening the shop, so the test can check that the shop leaves it alone while
		// open.
		PlayerPrefs.SetInt("ResurrectionNumber", 3);
		Run("frames 60", "click ShopButton", "frames 30", "click Diamonds75Button", "click Diamonds60Button", "click Coins75Button", "click Coins60Button", "frames 30");
		// None of the pack buttons may write currency, wave, prop, unlock or gift keys. Each
		// failing key is named in the assert message.
		foreach (string key in new[] { "TotalCoins", "TotalDiamond", "WaveCount", "foreverData0", "2Solve", "GIFT01", "GIFT02", "GIFT03" })
			Assert.False(PlayerPrefs.HasKey(key), key);
		Assert.Equal(3, PlayerPrefs.GetInt("ResurrectionNumber"));
		// Leaving the shop sets ResurrectionNumber to 1 and removes the IAP panel.
		Run("click ShopBack", "frames 30");
		Assert.Equal(1, PlayerPrefs.GetInt("ResurrectionNumber"));
		Assert.Null(GameObject.Find("IAP"));
	}

	[Fact]
	public void PurchasePopUpSlidesInStaysAndIsReleased()
	{
		Start();
		// The pop-up is created straight from the menu loader. Two frames let it initialise before
		// the listener moves.
		GameObject popUp = MenuLoader.getMyMenuLoader().loadMenuByResolutionAndName("BuySuccess");
		Run("frames 2");
		SpriteListener sl = popUp.GetComponentInChildren<SpriteListener>();
		Vector3 target = sl.transform.position + new Vector3(5, 3, 0);
		// Action sets y at once, so only x is left to slide. Twenty frames later the sprite sits
		// on the target, and after 40 more the pop-up is destroyed.
		sl.Action(target);
		Assert.Equal(target.y, sl.transform.position.y);
		Run("frames 20");
		Assert.Equal(target, sl.transform.position);
		Run("frames 40");
		Assert.False(popUp);
	}

	/// <summary>
	/// Seeds the daily-task save: the task day, plus the first-play time and the last task time,
	/// both set minutesAgo in the past as local-time strings.
	/// </summary>
	static void TaskDays(int day, double minutesAgo)
	{
		PlayerPrefs.SetInt("TaskDay", day);
		PlayerPrefs.SetString("FirstPlayTime", DateTime.Now.AddMinutes(-minutesAgo).ToString());
		PlayerPrefs.SetString("TaskTimeStr", DateTime.Now.AddMinutes(-minutesAgo).ToString());
		PlayerPrefs.SetInt("taskCode", 1);
	}

	[Fact]
	public void TaskPanelShowsRowsAndPaysMetGoal()
	{
		// Day 4 was last saved 25 hours earlier, so starting moves the panel on to day 5.
		TaskDays(4, 25 * 60);
		Start();
		string s = Run("frames 100", "show");
		// Task 0's goal is already marked done on the first screen, and it is the task that gets
		// paid. Its award of 100 lands in TotalCoins, and Achieve5_0 records the claim for day 5,
		// task 0.
		Assert.Contains("Task0Goal: No coins, no relive\n  Task0Award: 100\n  Task0Done: done\n  Task1Goal: Jump 20 times\n  Task1Award: 200\n  Task2Goal: Run 10000\n  Task2Award: 300\n", s);
		Assert.Contains("TaskOfTheDayText: Daily task 2", s);
		// Opening Tasks twice must still pay only once.
		s = Run("click TasksButton", "frames 30", "click TasksBack", "frames 30", "click TasksButton", "frames 30", "show");
		Assert.Contains("[StartMenu] hidden\n", s);
		Assert.Contains("[Tasks]\n  TasksBack: Back\n", s);
		Assert.Equal(5, PlayerPrefs.GetInt("TaskDay"));
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
		Assert.True(PlayerPrefs.HasKey("Achieve5_0"));
	}

	[Fact]
	public void DayRolloverClearsClaimsAndEachKeyPaysOnce()
	{
		// The save is one minute old and Achieve5_0 is already set. The day therefore does not
		// roll, and the claimed task shows as done but is not paid again.
		TaskDays(5, 1);
		PlayerPrefs.SetInt("Achieve5_0", 1);
		string before = PlayerPrefs.GetString("TaskTimeStr"), first = PlayerPrefs.GetString("FirstPlayTime");
		Start();
		Assert.Contains("Task0Done: done", Run("frames 100", "show"));
		Assert.Equal(5, PlayerPrefs.GetInt("TaskDay"));
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
		// Without a rollover, neither saved time is rewritten.
		Assert.Equal(before, PlayerPrefs.GetString("TaskTimeStr"));
		Assert.Equal(first, PlayerPrefs.GetString("FirstPlayTime"));
		// FinishTask must leave Receivetask as it found it.
		PlayerPrefs.SetInt("Receivetask", 7);
		GameTime_Listener.instance.taskLevel.FinishTask();
		Assert.Equal(7, PlayerPrefs.GetInt("Receivetask"));
	}

	[Fact]
	public void NetworkTimeFromTheDateHeaderRollsTheTask()
	{
		// Port 0 lets the OS pick a free port. The thread reads each request up to the blank line
		// that ends its headers, then answers with an empty 200 whose Date header carries the
		// time.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		new Thread(() =>
		{
			// Stopping the listener makes AcceptTcpClient throw SocketException, which is caught
			// here and ends the thread.
			try
			{
				while (true)
					using (TcpClient c = server.AcceptTcpClient())
					{
						NetworkStream ns = c.GetStream();
						StreamReader request = new StreamReader(ns);
						while (request.ReadLine() != "") { }
						ns.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: Mon, 01 Mar 2027 10:00:00 GMT\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
					}
			}
			catch (SocketException) { }
		}) { IsBackground = true }.Start();
		string host = WWW.host;
		WWW.host = "127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port;
		try
		{
			string saved = new DateTime(2027, 2, 1).ToString();
			PlayerPrefs.SetString("TaskTimeStr", saved);
			Start();
			// Polls up to 140 frames, 25 ms apart, until the request finishes and the saved task
			// time changes.
			for (int i = 0; i < 140 && PlayerPrefs.GetString("TaskTimeStr") == saved; i++) { Thread.Sleep(25); Run("frames 1"); }
			// The header time is GMT, so the expected string is that instant converted to local
			// time and formatted the same way as the saved value.
			Assert.Equal(new DateTime(2027, 3, 1, 10, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString(), PlayerPrefs.GetString("TaskTimeStr"));
		}
		finally { WWW.host = host; server.Stop(); }
	}

	[Fact]
	public void DailyGoalsAreCheckedAgainstTheRun()
	{
		// TrainOver skips the tutorial, so TestButton starts a run directly.
		PlayerPrefs.SetInt("TrainOver", 1);
		Start();
		DM_Listener tasks = DM_Listener.instance;
		// DM006 at index 0 holds before any running, while DM005 at 2 needs the run that
		// TestButton starts. DM012 at 2 is met by the same run, and DM001 at 0 is not.
		Assert.True(tasks.reachAchive(DailyTask.DM006, 0));
		Assert.False(tasks.reachAchive(DailyTask.DM005, 2));
		Run("frames 60", "click TestButton", "frames 100");
		Assert.True(tasks.reachAchive(DailyTask.DM005, 2));
		Assert.True(tasks.reachAchive(DailyTask.DM012, 2));
		Assert.False(tasks.reachAchive(DailyTask.DM001, 0));
	}

	[Theory]
	[InlineData("", "名称不可为空")]
	[InlineData("myadmin", "您输入的名称包含敏感词汇，请重新输入")]
	public void RefusedNameToastsAndKeepsTitle(string name, string toast)
	{
		Start();
		// Cleared first so a stale toast cannot pass. Both the empty name and a refused name must
		// raise their own toast and leave the title and the save untouched.
		AndroidAlerts.lastToast = null;
		Run("frames 60", "click HeroesButton", "frames 30", "click NameCard", "frames 20", "type NameInput " + name);
		Assert.Equal(toast, AndroidAlerts.lastToast);
		Assert.Contains("NameInput: [Knight]", Run("show"));
		Assert.Equal("Knight", StaticData.instance.getCharacterTitle(0));
		Assert.False(PlayerPrefs.HasKey("CharacterName0"));
	}

	[Fact]
	public void HeroesWrapRoundAndLockedHeroBlocksUntilSolved()
	{
		Start();
		// From the first hero, PrevHero wraps to the last one, Mage, which is locked.
		string s = Run("frames 60", "click HeroesButton", "frames 30", "click PrevHero", "frames 5", "show");
		Assert.Contains("LockButton: Locked", s);
		Assert.Contains("NameInput: [Mage]", s);
		// A locked hero cannot open the chart and is not saved as the chosen hero.
		Assert.Equal("ChartButton takes no clicks now", Run("click ChartButton").Trim());
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedCharacter"));
		// The lock opens the GIFT03 offer. GiftBuy records product id 010 without unlocking
		// anything, and cancelling leaves the lock in place.
		s = Run("click LockButton", "frames 40", "click GiftBuy", "frames 5", "show");
		Assert.Contains("GiftBackground: GIFT03", s);
		Assert.Equal("010", GIFTRECEPT.productId);
		Assert.Contains("LockButton: Locked", Run("click GiftCancel", "frames 40", "show"));
		// Writing 2Solve outside the menu unlocks Mage within 5 frames and saves index 2 as
		// chosen. NextHero then wraps back to Knight.
		PlayerPrefs.SetInt("2Solve", 1);
		Assert.DoesNotContain("LockButton", Run("frames 5", "show"));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedCharacter"));
		Assert.Contains("NameInput: [Knight]", Run("click NextHero", "frames 5", "show"));
	}
}
