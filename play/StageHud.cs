/*
 * Builds the HUD menu and the hero menus during prefab building, wiring each script's fields to
 * labels, sprites, buttons and textures made with the menu helpers. The skill names and power-up
 * types form parallel arrays. Their order (magnet, shield, speed) sets the order of the power-up
 * timers and the prop slots, and, reversed, the order of the level labels. Texture paths here are
 * formed from the same names that Textures registers, so the two must agree.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The HUD (BattleProp) and the hero menus.
/// </summary>
public static partial class Stage
{
	/// <summary>
	/// Index i of skills goes with index i of skillTypes.
	/// </summary>
	static string[] skills = { "magnet", "shield", "speed" };
	static PowerUpTypes[] skillTypes = { PowerUpTypes.CoinMagnet, PowerUpTypes.Invincibility, PowerUpTypes.SpeedIncrease };

	static string[] Frames(string skill)
	{
		string[] f = new string[5];
		// Five frame names per skill, skill_<name>0 to skill_<name>4; Textures registers the same
		// names under skill/<name>/.
		for (int i = 0; i < 5; i++) f[i] = "skill_" + skill + i;
		return f;
	}

	static void Hud()
	{
		Transform m = Menu("BattleProp");
		// Both side panels stand 1.2 units off centre. Slide gives each an out point one unit
		// further outward, and the pause button reuses the same two configs.
		GameObject left = Go("LeftPanel", m, -1.2f), right = Go("RightPanel", m, 1.2f);
		BattlePropFrameNum f = Add<BattlePropFrameNum>(m.gameObject);
		f.mtConfigs = new[] { Slide(left, -1), Slide(right, 1) };
		// Sets BattlePropFrameNum's coinLabel, scoreLabel and diamondLabel to labels named Coins,
		// Score and Diamonds, each showing 0.
		Widgets(f, left.transform, "coinLabel:Coins:0,scoreLabel:Score:0,diamondLabel:Diamonds:0");
		Add<killCountListener>(Label(left.transform, "Kills", "0").gameObject);
		PauseButton_Listener pb = Add<PauseButton_Listener>(m.gameObject);
		pb.mtConfigLeft = f.mtConfigs[0];
		pb.mtConfigRight = f.mtConfigs[1];
		pb.pauseButton = Button(right.transform, "PauseButton", "Pause");

		InSceneItemTimeList tl = Add<InSceneItemTimeList>(Go("PowerUpTimers", m, -1, 0.6f));
		tl.iitListeners = new Inscene_Item_TimeListener[3];
		tl.putInfos = new powerUpTipInfo[3];
		for (int i = 0; i < 3; i++)
		{
			// Timer rows stack 0.25 units apart, going down.
			GameObject g = Go("Timer" + i, tl.transform, 0, -0.25f * i);
			Inscene_Item_TimeListener l = tl.iitListeners[i] = Add<Inscene_Item_TimeListener>(g);
			l.missingTimeTip = Sprite(g.transform, "Timer" + i + "Left", "timebar");
			// A zero fill and a zero alpha keep the bar and the flash out of show's output until a
			// timer sets them.
			l.missingTimeTip.fillAmount = 0;
			l.flashEdgeLight = Sprite(g.transform, "Timer" + i + "Flash", "flash");
			l.flashEdgeLight.alpha = 0;
			l.uiTexture = Add<UITexture>(Go("Timer" + i + "Icon", g.transform));
			Add<CameraHorShake>(l.uiTexture.gameObject);
			powerUpTipInfo p = tl.putInfos[i] = new powerUpTipInfo();
			// The folder and frame names match the paths registered by Textures.
			p.folderPath = "skill/" + skills[i] + "/";
			p.seriazeNames = Frames(skills[i]);
			p.puTypes = skillTypes[i];
		}

		BattlePropBlood bb = Add<BattlePropBlood>(Go("Skill", right.transform));
		bb.skillTexture = Add<UITexture>(Go("SkillIcon", bb.transform));
		// Loaded by path, so Textures must already have run; Prefabs calls it before Menus.
		bb.skillTexture.mainTexture = Resources.Load("skill/magnet/skill_magnet0") as Texture;
		bb.A1_03 = Sprite(bb.transform, "SkillGauge", "gauge");
		bb.flashFloor = Sprite(bb.transform, "SkillFlash", "flash");
		bb.lastTime = 5;
		bb.YellowCoin = 0.1f;
		bb.RedCoin = 0.25f;

		Transform props = Go("Props", m, 0, -0.8f).transform;
		InSceneItemList il = Add<InSceneItemList>(props.gameObject);
		il.uiCam = UICam(m);
		il.goldIcon = Add<UIFadeManager>(Sprite(props, "GoldIcon", "gold").gameObject);
		il.positionRecords = new Transform[4];
		// Four place markers at x -0.6, -0.2, 0.2 and 0.6.
		for (int i = 0; i < 4; i++) il.positionRecords[i] = Go("Place" + i, props, 0.4f * i - 0.6f).transform;
		il.isiUses = new InSceneItemUse[3];
		for (int i = 0; i < 3; i++)
		{
			Transform holder = Go(skills[i] + "Slot", props).transform;
			GameObject b = Button(holder, "Use" + skills[i], skills[i]);
			// The third slot, speed, gets autoUsePropOnAwake, which this assignment shows is a
			// kind of clickUseProp. The other two slots get clickUseProp.
			clickUseProp cu = i == 2 ? Add<autoUsePropOnAwake>(b) : Add<clickUseProp>(b);
			cu.pTypes = skillTypes[i];
			cu.folderPath = "skill/" + skills[i] + "/";
			cu.animSeriaze = Frames(skills[i]);
			cu.uiTexture = Add<UITexture>(b);
			cu.countLabel = Label(holder, skills[i] + "Count", "0");
			il.isiUses[i] = cu;
		}
		GameObject sw = Button(props, "SwordButton", "Sword wave");
		strategyButtonListener sl = Add<strategyButtonListener>(sw);
		sl.countLabel = Label(sw.transform, "WaveCount", "0");
		sl.strategyEffect = wave;
		il.sword = sw.transform;
	}

	static void HeroMenus()
	{
		Transform m = Menu("CharacterSelectionNew");
		GameObject board = Go("Board", m);
		// The board's out point sits two units below it.
		Slide(board, 0, -2);
		Transform b = board.transform;
		NameCard_Panel nc = Add<NameCard_Panel>(m.gameObject);
		// Reads Data/SmartWords.txt in the program's base directory while the prefabs are built.
		// File.ReadAllText throws if the file is missing, which stops the first Build.
		nc.smartWordAsset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "SmartWords.txt")));
		NewCharacterSelectionListener nl = Add<NewCharacterSelectionListener>(m.gameObject);
		// The prev, next and lock buttons get no UIFadeManager.
		nl.btnPre = Button(b, "PrevHero", "<", false);
		nl.btnNext = Button(b, "NextHero", ">", false);
		nl.btnGift001 = Button(b, "Gift1", "Gift 1");
		nl.btnGift002 = Button(b, "Gift2", "Gift 2");
		nl.btnGift003 = Button(b, "Gift3", "Gift 3");
		nl.btnLock = Button(b, "LockButton", "Locked", false);
		// The lock button's object starts inactive.
		Add<lockButton_Listener>(nl.btnLock).gameObject.SetActive(false);
		lockInfo li = new lockInfo();
		li.id = 2;
		// Lock id 2 is tied to the third gift button.
		li.linkButton = nl.btnGift003;
		nl.lkInfos.Add(li);
		nl.TipPoint = Go("TipPoint", m).transform;
		Transform lp = Go("LockPanel", b).transform;
		// The lock panel's own UIPanel lets show hide everything under it while its alpha is zero.
		nl.lockPanels = new[] { Add<UIPanel>(lp.gameObject) };
		GameObject input = Go("NameInput", lp);
		Box(input, Vector3.zero, new Vector3(0.6f, 0.2f, 0.1f), false);
		nc.name_Input = Add<UIInput>(input);
		nc.uif_NameCard = Add<UIFadeManager>(Button(lp, "NameCard", "Rename", false));
		Add<GAMEMENUBUTTONLISTENER>(Button(lp, "ReturnButton", "Return", false)).linkMenu = "";
		// Each entry reads "object:text:menu". Every link except Charts uses the alpha back.
		string[] links = { "ChartButton:All heroes:Charts", "LevelUpButton:Level up:LEVELUP", "HeroShopButton:Shop:IAP", "PropButton:Props:Prop" };
		foreach (string s in links)
		{
			string[] w = s.Split(':');
			AnimationButton_Click ab = Add<AnimationButton_Click>(Button(lp, w[0], w[1]));
			ab.targetLinkMenu = w[2];
			ab.useAlphaBack = w[2] != "Charts";
			ab.linkTransferButtons = new UIFadeManager[0];
		}
		GameObject best = Button(lp, "BestButton", "Best");
		BestButton_Click bc = Add<BestButton_Click>(best);
		bc.mtConfig = Slide(best, 0, -1);
		bc.parentPanel = m.GetComponent<UIPanel>();
		bc.targetLinkMenu = "Records";
		bc.linkTransferButtons = new UIFadeManager[0];
		levelDetermine ld = Add<levelDetermine>(m.gameObject);
		ld.levelLabels = new UILabel[3];
		// Labels run in reverse skill order: index 0 is speedLevel, 1 is shieldLevel and 2 is
		// magnetLevel.
		for (int i = 0; i < 3; i++) ld.levelLabels[i] = Label(b, skills[2 - i] + "Level", "0");
		// The path prefix matches the Portraits/ textures that Textures registers.
		Add<ImageListener>(Add<UITexture>(Go("Portrait", m)).gameObject).imagePath = "Portraits/";

		m = Menu("Charts");
		GameObject view = Go("ChartView", m);
		Add<EasyScrollView>(view);
		CharacterSelectionView cv = Add<CharacterSelectionView>(view);
		cv.center = Go("Center", m).transform;
		cv.itemPanels = new GameObject[heroes.Length];
		for (int i = 0; i < heroes.Length; i++)
		{
			// One item per hero, 1.5 units apart along x. Each has a clickable background, a name
			// label and a point for the hero.
			Transform item = Go("HeroItem" + i, view.transform, 1.5f * i).transform;
			CharacterSelcetInfo ci = Add<CharacterSelcetInfo>(item.gameObject);
			ci.backGround = Box(item.gameObject, Vector3.zero, new Vector3(1.4f, 1, 0.1f), false);
			ci.nameLabel = Label(item, "HeroName" + i, "");
			ci.skillSelect = Go("SkillSelect" + i, item);
			ci.skillLevelUp = Button(item, "SkillLevelUp" + i, "Skills");
			ci.CharacterPoint = Go("HeroPoint" + i, item, 0, -0.4f, -1);
			cv.itemPanels[i] = item.gameObject;
		}
		Add<itemRenderer>(view).uiCam = UICam(m);
		Add<GiftCancelListener>(Button(m, "ChartBack", "Back")).background = Sprite(m, "ChartBackground", "");

		m = Menu("GIFT");
		Add<GiftCancelListener>(Button(m, "GiftCancel", "Cancel")).background = Sprite(m, "GiftBackground", "");
		Add<GIFTRECEPT>(Button(m, "GiftBuy", "Buy"));

		m = Menu("LEVELUP");
		LevelUpMenuListener lu = Add<LevelUpMenuListener>(m.gameObject);
		Slide(Label(m, "LevelUpTitle", "Skill levels").gameObject, 0, 2);
		// Split the same way as the links above; the back button's menu part is empty.
		foreach (string s in new[] { "RechargeButton:Get more:IAP", "LevelUpBack:Back:" })
		{
			string[] w = s.Split(':');
			RechargeButton_Listener rb = Add<RechargeButton_Listener>(Button(m, w[0], w[1]));
			rb.linkMenu = w[2];
			rb.lum_Listener = lu;
		}

		m = Menu("Prop");
		itemManager im = Add<itemManager>(m.gameObject);
		im.propButtons = new addButtonListener[3];
		for (int i = 0; i < 3; i++)
		{
			addButtonListener ab = im.propButtons[i] = Add<addButtonListener>(Button(m, "PropSlot" + i, "+"));
			ab.defaultIcon = new Texture2D(1, 1);
			ab.uiTexture = Add<UITexture>(ab.gameObject);
			ab.countLabel = Label(ab.transform, "PropCount" + i, "0");
			ab.spriteBackGround = Sprite(ab.transform, "PropBack" + i, "slot");
		}
		Link(m, "PropBack", "Back", "");

		m = Menu("PropsGroove");
		// Names the PropGrooveFrame menu built at the end of this method.
		Add<propGrooveListener>(m.gameObject).propGrooveFrameName = "PropGrooveFrame";
		Label(m, "GrooveTitle", "Skill upgrades");
		Link(m, "GrooveBack", "Back", "");
		Sprite(Menu("PropGrooveFrame"), "GrooveFrame", "frame");
	}
}
