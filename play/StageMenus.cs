/*
 * Builds the start screen in the live scene and, during prefab building, the other menus. Menu
 * makes a root with a UIPanel and a ScreenRoot, and registers it under "UI/name" only while
 * Engine.buildingPrefabs is set. Label, Sprite, Button, Link, Tile and Slide then make the pieces
 * inside. Widgets, Digits, the training arrows and the shop reach script fields by name through
 * reflection, so each name used here must exist as a field on the script. The panel alphas, widget
 * alphas, sprite fills and one-character sprite names set here are what show reads later.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start screen and the menus MenuLoader loads by name (prefabs under "UI/name"). Menus stand
/// at y 1000, out of the track's way; buttons carry a collider (clicks need it enabled) and a label.
/// </summary>
public static partial class Stage
{
	static Transform Menu(string name)
	{
		// Every menu stands at y 1000, and its UIPanel is the one show checks for hidden screens.
		GameObject m = Go(name, null, 0, 1000);
		Add<UIPanel>(m);
		Add<ScreenRoot>(m);
		// Only prefab menus are registered for loading by name; start-screen menus are rebuilt in
		// the scene on each Build.
		if (Engine.buildingPrefabs) Resources.Register("UI/" + name, m);
		return m.transform;
	}

	static UILabel Label(Transform p, string name, string text, float x = 0, float y = 0)
	{
		UILabel l = Add<UILabel>(Go(name, p, x, y));
		l.text = text;
		return l;
	}

	static UISprite Sprite(Transform p, string name, string sprite, float x = 0, float y = 0)
	{
		UISprite s = Add<UISprite>(Go(name, p, x, y));
		s.spriteName = sprite;
		return s;
	}

	static GameObject Button(Transform p, string name, string text, bool fade = true)
	{
		GameObject b = Go(name, p);
		// Clicks need this collider enabled. The label carries the text that show prints under the
		// button's name.
		Box(b, Vector3.zero, new Vector3(0.6f, 0.2f, 0.1f), false);
		Add<UILabel>(b).text = text;
		if (fade) Add<UIFadeManager>(b);
		return b;
	}

	static ButtonMenuLink Link(Transform p, string name, string text, string menu)
	{
		ButtonMenuLink l = Add<ButtonMenuLink>(Button(p, name, text));
		l.linkName = menu;
		return l;
	}

	/// <summary>
	/// A tile of the start screen: it fades the screen out, then its own manager opens its menu.
	/// </summary>
	static void Tile(Transform s, string name, string text, string menu)
	{
		GameObject t = Button(s, name, text);
		Add<MenuClick>(t).metroPanel = s.GetComponent<UIPanel>();
		// The tile's own startGameMenuManager holds the menu name, and StartMenuClick is pointed
		// at it; MenuClick gets the start screen's panel.
		startGameMenuManager own = Add<startGameMenuManager>(t);
		own.linkMenu = menu;
		Add<StartMenuClick>(t).sgmManager = own;
	}

	static multyTransformConfig Slide(GameObject g, float dx, float dy = 0)
	{
		multyTransformConfig m = Add<multyTransformConfig>(g);
		// The out point is a child named with "Out" added, offset by dx and dy, so Slide(tip, 0,
		// -1) makes TipPanelOut one unit below the tip panel.
		m.targetPoint = Go(g.name + "Out", g.transform, dx, dy).transform;
		return m;
	}

	static Camera UICam(Transform p)
	{
		// An orthographic camera of size 1 spans two units from top to bottom.
		Camera c = Add<Camera>(Go("UICamera", p));
		c.orthographic = true;
		c.orthographicSize = 1;
		return c;
	}

	/// <summary>
	/// Widgets for a script's fields: "field:Name:text" makes a label or sprite (by the field's type)
	/// named Name under p and sets the field.
	/// </summary>
	static void Widgets(Component c, Transform p, string spec)
	{
		foreach (string f in spec.Split(','))
		{
			// Example: "FinishIcon:Task0Done:done" makes a sprite Task0Done with sprite name done
			// when FinishIcon is not a UILabel field. With no third part the text is empty.
			string[] w = f.Split(':');
			FieldInfo fi = c.GetType().GetField(w[0]);
			string text = w.Length > 2 ? w[2] : "";
			fi.SetValue(c, fi.FieldType == typeof(UILabel) ? (object)Label(p, w[1], text) : Sprite(p, w[1], text));
		}
	}

	static void Digits(Component c, Transform p, string row, string field, int n)
	{
		Transform r = Go(row, p).transform;
		// Fields are set from field+n down to field+1, each a sprite showing 0 under one row
		// object. Their names are one character, so show joins them into one number under the
		// row's name.
		for (int i = n; i > 0; i--) c.GetType().GetField(field + i).SetValue(c, Sprite(r, field + i, "0"));
	}

	static void DigitRow(Transform p, int n)
	{
		// Digit sprites under p, named p's name plus the index; show joins them under p's name.
		for (int i = 0; i < n; i++) Sprite(p, p.name + i, "0");
	}

	static void StartScreen()
	{
		Transform s = Menu("StartMenu");
		UIPanel panel = s.GetComponent<UIPanel>();
		Add<MajorUIListener>(s.gameObject).startGameMenuPanel = panel;
		GameObject start = Button(s, "StartButton", "Start", false);
		// The start button opens the Tasks menu through delayCallMenu and starts the run through
		// StartButtonListener.
		Add<delayCallMenu>(start).menuName = "Tasks";
		StartButtonListener sb = Add<StartButtonListener>(start);
		sb.metroPanel = panel;
		sb.startScene = startScenery;
		Add<Test>(Button(s, "TestButton", "Speed test", false)).startButton = start;
		Tile(s, "RecordsButton", "Records", "Records");
		Tile(s, "ShopButton", "Shop", "IAP");
		Tile(s, "SettingsButton", "Settings", "Settings");
		GameObject heroes = Button(s, "HeroesButton", "Heroes");
		// The heroes button is not a Tile: instead of a menu name it gets the hero scene through
		// NewCharacterSelect_Trigger.
		Add<MenuClick>(heroes).metroPanel = panel;
		Add<NewCharacterSelect_Trigger>(heroes).characterSelectScene = heroScene;
		Tile(s, "TasksButton", "Tasks", "Tasks");
		GameObject tip = Go("TipPanel", s, 0, -0.8f);
		Slide(tip, 0, -1);
		GameObject tipCam = Go("TipCamera", tip.transform);
		// The tip camera starts inactive, so the tip label and mark under it stay out of show
		// until something activates it.
		tipCam.SetActive(false);
		GameObject tipLabel = Label(tipCam.transform, "Tip", "Tip: swipe up to jump, down to slide").gameObject;
		Slide(tipLabel, -1);
		TipLabel_Listener tl = Add<TipLabel_Listener>(tipLabel);
		tl.uif_Mark = Add<UIFadeManager>(Sprite(tipCam.transform, "TipMark", "tipmark").gameObject);
		Add<TipPanel_Listener>(tip).tipLabelCamera = tipCam;

		Transform theme = Menu("ThemePanel");
		Label(theme, "Theme", "Forest run");
		Add<ThemePanelListener>(theme.gameObject);

		Transform train = Menu("TrainUI");
		TrainUIManager tm = Add<TrainUIManager>(train.gameObject);
		tm.tipSprite = Sprite(train, "TrainTip", "");
		tm.tipSprite.alpha = 0;
		Add<TeachSkip_Click>(tm.skipButton = Button(train, "SkipButton", "Skip training"));
		string[] arrows = { "Up", "Down", "Left", "Right" };
		for (int i = 0; i < 4; i++)
		{
			InputTip it = Add<InputTip>(Sprite(train, "Arrow" + arrows[i], "arrow").gameObject);
			it.GetComponent<UISprite>().alpha = 0;
			it.fromTransform = Go("From", it.transform, 0, -0.3f).transform;
			// Sprite names are P plus the upper-cased direction, PUP to PRIGHT. Each listener goes
			// into TrainUIManager's field named tip plus the direction, such as tipUp.
			it.tipSpriteName = "P" + arrows[i].ToUpper();
			typeof(TrainUIManager).GetField("tip" + arrows[i]).SetValue(tm, it);
		}

		Transform ready = Menu("ReadyGo");
		UISprite rs = Add<UISprite>(ready.gameObject);
		// The ReadyGo sprite starts at alpha 0.
		rs.alpha = 0;
		Add<multyTransformConfig>(ready.gameObject);
		Add<TrainStateManager>(ready.gameObject);

		Transform hint = Menu("Hint");
		Add<GUIManager>(hint.gameObject).tutorialSprite = Sprite(hint, "HintSprite", "");
	}

	static void Menus()
	{
		// The HUD comes first. Then come the end-of-run, records, share, task, settings, shop and
		// boss menus, and last the hero menus.
		Hud();
		Transform m = Menu("ContinueGame");
		Add<ContinueClick>(Button(m, "ContinueButton", "Continue"));
		Add<RELIVEBUTTONLISTENER>(Button(m, "ReliveButton", "Relive"));
		characterLifeCheck lc = Add<characterLifeCheck>(Go("Lives", m).gameObject);
		lc.bloodElements = new GameObject[3];
		// Three hearts, Life1 to Life3.
		for (int i = 0; i < 3; i++) lc.bloodElements[i] = Sprite(lc.transform, "Life" + (i + 1), "heart").gameObject;

		m = Menu("Score");
		TotalScore ts = Add<TotalScore>(m.gameObject);
		ts.GameOverTexture = Sprite(m, "Title", "");
		ts.AgainBtn = Button(m, "AgainButton", "Again");
		ts.MenuBtn = Button(m, "MenuButton", "Menu");
		// Both Again and Menu rebuild the stage through LevelLoad once their fade ends.
		Add<LevelLoad>(ts.AgainBtn);
		Add<LevelLoad>(ts.MenuBtn);
		ts.ShareBtn = Button(m, "ShareButton", "Share");
		Link(m, "ScoreTasksButton", "Tasks", "ScoreTasks");
		CurrentGame cg = Add<CurrentGame>(m.gameObject);
		// Ten digits each for score, distance, coins and diamonds, and three for the multiplier.
		// They fill CurrentGame fields such as Fraction_1 to Fraction_10.
		Digits(cg, m, "ScoreDigits", "Fraction_", 10);
		Digits(cg, m, "DistanceDigits", "Distance_", 10);
		Digits(cg, m, "CoinDigits", "Gold_", 10);
		Digits(cg, m, "DiamondDigits", "Diamonds_", 10);
		Digits(cg, m, "MultiplierDigits", "SP5_", 3);
		UIViewSection vs = Add<UIViewSection>(m.gameObject);
		vs.uiCamera = UICam(m);
		// Capture corners lie 1.5 units left and right and 0.8 units up and down from the menu's
		// centre.
		vs.leftTop = Go("CaptureLeftTop", m, -1.5f, 0.8f).transform;
		vs.rightBottom = Go("CaptureRightBottom", m, 1.5f, -0.8f).transform;

		m = Menu("Records");
		// No text parts are given, so every record label starts empty and show skips it until a
		// script fills it.
		Widgets(Add<ResultsGame>(m.gameObject), m, "maxScoreLabel:BestScore,maxDistanceLabel:BestDistance,maxCoinCountLabel:MostCoins,maxDiamondLabel:MostDiamonds,gameTotalTimeLabel:GamesPlayed,totalDistanceLabel:TotalDistance,totalCoinCountLabel:TotalCoins,totalDiamondCountLabel:TotalDiamonds");
		Link(m, "RecordsBack", "Back", "");

		m = Menu("Share");
		ShareUI su = Add<ShareUI>(m.gameObject);
		GameObject status = Go("Status", m);
		su.targetPanel = Add<UIPanel>(status);
		// The status panel starts at alpha 0, which hides its sprite from show.
		su.targetPanel.alpha = 0;
		su.callBackWidget = Sprite(status.transform, "ShareStatus", "");
		su.successSpriteName = "ShareDone";
		su.failSpriteName = "ShareFailed";
		su.CloseBtn = Button(m, "ShareClose", "Close");
		su.WXBtn = Button(m, "WeChatButton", "WeChat");
		su.WEICOBtn = Button(m, "WeiboButton", "Weibo");

		// Both task menus share one layout; only the back link differs. Tasks links back with an
		// empty menu name, and ScoreTasks links back to Score.
		foreach (string tasks in new[] { "Tasks", "ScoreTasks" })
		{
			m = Menu(tasks);
			multyTransformConfig mt = Slide(m.gameObject, 0, 2);
			Add<taskPanel_Listener>(m.gameObject);
			Add<BaiduTimeGetter>(m.gameObject);
			Add<TheDailyTasks>(m.gameObject).TaskNumber = 3;
			for (int i = 0; i < 3; i++)
			{
				// Rows at y 0.5, 0.1 and -0.3.
				Transform row = Go("Task" + i, m, 0, 0.5f - 0.4f * i).transform;
				PanelTask_Listener pt = Add<PanelTask_Listener>(row.gameObject);
				pt.taskIndex = i;
				pt.mtConfig = mt;
				Widgets(pt, row, "taskContent:Task" + i + "Goal,coinAward:Task" + i + "Award,FinishIcon:Task" + i + "Done:done");
				// The finish icon exists only after Widgets has set the field, so its fade manager
				// is added afterwards.
				Add<UIFadeManager>(pt.FinishIcon.gameObject);
			}
			TaskUI tu = Add<TaskUI>(Go("TaskOfTheDay", m));
			tu.taskInfo = TaskInfos(3, "Daily task ");
			tu.TaskContent = Label(tu.transform, "TaskOfTheDayText", "");
			Link(m, "TasksBack", "Back", tasks == "Tasks" ? "" : "Score");
		}

		m = Menu("Settings");
		GameObject view = Go("SettingsView", m);
		Camera vc = Add<Camera>(view);
		vc.orthographic = true;
		vc.orthographicSize = 1;
		SlideControl sc = Add<SlideControl>(view);
		// Width over height as a float. On 1920 by 1080 it is about 1.78, which puts both bars'
		// centres 0.89 right of the menu and makes their colliders 1.78 wide.
		float aspect = (float)Screen.width / Screen.height;
		sc.Volme_02 = Sprite(m, "MusicVolume", "bar", aspect / 2, 0.3f);
		sc.Volme_02_2 = Sprite(m, "EffectsVolume", "bar", aspect / 2, -0.3f);
		Box(sc.left = sc.Volme_02.gameObject, Vector3.zero, new Vector3(aspect, 0.2f, 1), false);
		Box(sc.right = sc.Volme_02_2.gameObject, Vector3.zero, new Vector3(aspect, 0.2f, 1), false);
		Link(m, "SettingsBack", "Back", "");

		m = Menu("IAP");
		ShopListenerUI sh = Add<ShopListenerUI>(m.gameObject);
		string[] packs = { "Diamonds_75", "Diamonds_60", "Coins_75", "Coins_60" }, ids = { "Diamonds001", "Diamonds002", "Coins003", "Coins004" };
		for (int i = 0; i < 4; i++)
		{
			// Field names come straight from packs and ids. For example, Diamonds_75 gets a button
			// named Diamonds75Button showing "Diamonds 75", and the field Diamonds001 gets its own
			// name as its value.
			typeof(ShopListenerUI).GetField(packs[i]).SetValue(sh, Button(m, packs[i].Replace("_", "") + "Button", packs[i].Replace('_', ' '), false));
			typeof(ShopListenerUI).GetField(ids[i]).SetValue(sh, ids[i]);
		}
		Add<ShopUIBack>(Link(m, "ShopBack", "Back", "").gameObject);
		m = Menu("Loading");
		Label(m, "LoadingText", "Loading...");
		Link(m, "LoadingDone", "OK", "");
		m = Menu("BuySuccess");
		Add<SpriteListener>(Sprite(m, "BuyDone", "buysuccess").gameObject);

		m = Menu("BossTip");
		Add<RoundTipListener>(m.gameObject);
		Slide(Label(m, "RoundBanner", "Boss round").gameObject, 0, 1);
		Add<RoundCount_Listener>(Go("Round", m).gameObject);
		// Three digit sprites, Round0 to Round2, under Round.
		DigitRow(m.Find("Round"), 3);

		m = Menu("Boss_BeatOut");
		PanelFadeIn pf = Add<PanelFadeIn>(m.gameObject);
		Add<BossEndRound_Listener>(m.gameObject).pfIn = pf;
		Label(m, "BeatOutTitle", "Boss beaten!");
		Add<BossCoinAward>(Go("BossCoin", m).gameObject);
		// Four coin digits, then three diamond digits.
		DigitRow(m.Find("BossCoin"), 4);
		Add<BossDiamondAward>(Go("BossDiamond", m).gameObject);
		DigitRow(m.Find("BossDiamond"), 3);

		HeroMenus();
	}

	/// <summary>
	/// The scene's button message (as NGUI's): the continue button's click goes on to the scene's
	/// delayCallMenu, which lets the paused run go on (or, after a lost life, ends it).
	/// </summary>
	class ContinueClick : MonoBehaviour
	{
		/// <summary>
		/// Reached by name, as when the click command sends OnClick to the continue button.
		/// </summary>
		void OnClick()
		{
			delayCallMenu.instance.ContinueGame();
		}
	}
}
