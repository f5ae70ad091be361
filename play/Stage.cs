/*
 * Builds the whole game scene in code, and builds it again when a retry or menu button asks. Build
 * makes the shared prefabs and menus once. Each time, it then creates the managers, camera rig,
 * player and dragon, track and start screen as inactive roots, activates them together and runs
 * one frame. Go decides where objects go: while Engine.buildingPrefabs is set it leaves parentless
 * objects alone, otherwise it deactivates them and records them in roots. ScreenRoot keeps the
 * list of activated screen roots that the show command reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene the game's scripts expect: managers, camera rig, player, track, start screen, and the
/// prefabs (menus, track pieces, coins, foes) they load by path or hold in fields. Scene roots are
/// built inactive and woken together, so every field is set before Awake, as a loaded scene has it.
/// </summary>
public static partial class Stage
{
	/// <summary>
	/// Set from the command line before the first Build, and handed to
	/// InputController.freeHorizontalMovement on every build.
	/// </summary>
	public static bool tiltSteering;
	/// <summary>
	/// Raised by LevelLoad. Commands.Frames checks it after each step and calls Build, which clears
	/// it first.
	/// </summary>
	public static bool reload;
	/// <summary>
	/// The parentless objects of the current build, woken together at the end of Build.
	/// </summary>
	static List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// The managers object of the current build. Rig reads its Example and CharacterConfig
	/// components, so Managers must run before Rig.
	/// </summary>
	static GameObject managers;

	public static void Build()
	{
		reload = false;
		Engine.Reset();
		// Prefabs are built only once. After the first build "UI/Score" is registered (Menus makes
		// it), so later rebuilds reuse every prefab.
		if (!Resources.Load("UI/Score")) Prefabs();
		// Roots of the previous build are only forgotten here, not destroyed.
		roots.Clear();
		Managers();
		Rig();
		Player();
		Track();
		StartScreen();
		// Activation comes only after every field of every root is set.
		foreach (GameObject go in roots) go.SetActive(true);
		// The loaded scene's first frame runs before any input can come, as on a device.
		Engine.Step();
	}

	static void Prefabs()
	{
		// The flag keeps prefab objects out of roots and makes Menu register each menu under
		// "UI/name". Textures runs before Menus because the HUD loads a skill texture by path.
		Engine.buildingPrefabs = true;
		Textures();
		TrackPrefabs();
		Menus();
		Engine.buildingPrefabs = false;
	}

	static GameObject Go(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// Only parentless objects made outside prefab building are deactivated and tracked;
		// children follow their root.
		if (parent) go.transform.parent = parent;
		else if (!Engine.buildingPrefabs) { go.SetActive(false); roots.Add(go); }
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider b = Add<BoxCollider>(go);
		b.center = center;
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	static AnimationClip Clip(string name, float length, WrapMode mode = WrapMode.Once)
	{
		AnimationClip c = new AnimationClip();
		c.name = name;
		c.length = length;
		c.wrapMode = mode;
		return c;
	}

	static Animation Anim(GameObject go, params AnimationClip[] clips)
	{
		Animation a = Add<Animation>(go);
		a.playAutomatically = false;
		foreach (AnimationClip c in clips) a.AddClip(c, c.name);
		// The first clip becomes the default, so at least one clip is needed. Nothing plays until
		// a script starts it.
		a.clip = clips[0];
		return a;
	}

	static Texture2D Tex(string path)
	{
		// A 1x1 texture named after its path and registered, so Resources.Load finds it by that
		// path and show prints the path for a UITexture holding it.
		Texture2D t = new Texture2D(1, 1);
		t.name = path;
		Resources.Register(path, t);
		return t;
	}

	static void Textures()
	{
		// Registers digit textures 0 to 9 and "0W", and the 15 skill frames such as
		// skill/magnet/skill_magnet0. It also registers one portrait per hero, named by the text
		// before the first underscore, and the ReadyGo sprite.
		for (int i = 0; i < 10; i++) Tex(i.ToString());
		Tex("0W");
		foreach (string s in skills)
			foreach (string f in Frames(s)) Tex("skill/" + s + "/" + f);
		foreach (string h in heroes) Tex("Portraits/" + h.Substring(0, h.IndexOf('_')));
		Tex("Sprites/ReadyGo");
	}

	static void Managers()
	{
		GameObject m = managers = Go("Managers", null);
		GameManager gm = Add<GameManager>(m);
		gm.InitAllStaticMembers();
		DataManager dm = Add<DataManager>(m);
		dm.bossDistance = 600;
		// Tilt steering is read on every build, so it holds across rebuilds.
		Add<InputController>(m).freeHorizontalMovement = tiltSteering;
		Add<MenuLoader>(m);
		Add<startGameMenuManager>(m);
		Add<NGUIDelloc>(m);
		StaticData sd = Add<StaticData>(m);
		sd.characterPrefab = heroPrefabs;
		sd.characterTitle = new[] { "Knight", "Archer", "Mage" };
		Add<ValidDatas>(m);
		CharacterConfig cc = Add<CharacterConfig>(m);
		cc.cpConfigs = new[] { Fov("CAMERA001", 60), Fov("Main Camera", 60), Fov("CAMERA002", 75) };
		Add<AudioSource>(m);
		Add<AudioManager>(m);
		Add<Example>(m);
		Add<MissionManager>(m);
		RUNNNERACHIEVEMENTS ra = Add<RUNNNERACHIEVEMENTS>(m);
		ra.achievements = new runnerAchiveSetment[3];
		for (int i = 0; i < 3; i++)
		{
			ra.achievements[i] = new runnerAchiveSetment();
			// The distance grows with the square of the rank: 200, 800 and 1800. Only the first
			// achievement unlocks an item, bigCoin.
			ra.achievements[i].jurneyInneed = 200 * (i + 1) * (i + 1);
			ra.achievements[i].achieveName = "Runner" + (i + 1);
			ra.achievements[i].UnlockItem = i == 0 ? bigCoin : null;
		}
		Add<CharacterReliveListener>(m);
		Add<CharacterLifeListener>(m);
		Add<BeingHitEffect>(m);
		Add<originalUIHint>(m);
		Add<foreverDataSaver>(m);
		Add<resurrectionPropListener>(m);
		Add<PlayingCameraAdjust>(m);
		Add<SectionCaptureListener>(m);
		Add<GamePillingListener>(m);
		Add<RELIVEPOINTLISTENER>(m);
		TaskLevelCS tl = Add<TaskLevelCS>(m);
		// Eight level tasks, "Level 1" to "Level 8", with codes 1 to 8.
		tl.taskInfo = TaskInfos(8, "Level ");
		Add<BaiduTimeGetter>(m);
		Add<GameTime_Listener>(m).taskLevel = tl;
		Add<DM_Listener>(m).tInfos = DailyTasks();
		CoinCreater cr = Add<CoinCreater>(m);
		cr.coinPrefab = coin;
		Add<ThreeLine_CoinPut>(m).coinCreater = cr;
		BossListener bl = Add<BossListener>(m);
		bl.pointId = 10;
		bl.baListener_Prefab = boss;
		bl.bossSceneEntrance = bossEntrance;
		bl.bossScenePlayingPlatform = bossArena;
		bl.bossSceneExit = bossExit;
	}

	static CharacterConfig.CameraPointConfig Fov(string point, float fov)
	{
		CharacterConfig.CameraPointConfig c = new CharacterConfig.CameraPointConfig();
		c.pointName = point;
		c.fieldOfView = fov;
		return c;
	}

	static void Rig()
	{
		GameObject rig = Go("CameraRig", null, 0, 0, -2);
		Add<CameraController>(rig);
		// Managers ran before Rig, so the Example component already exists to take the intro clip.
		managers.GetComponent<Example>().introAnimation = Anim(rig, Clip("intro", 1.5f));
		Transform r = rig.transform;
		GameObject cam = Go("Main Camera", r, 0, 3, -5);
		cam.tag = "MainCamera";
		cam.transform.localRotation = Quaternion.Euler(15, 0, 0);
		Add<Camera>(cam);
		Add<AudioSource>(cam);
		Add<Camera004Listener>(cam);
		Add<MoneyCountEvent>(cam);
		// CameraStart and IntroCamera share one spot, 8 up and 20 back from the rig. The intro
		// camera is given CameraStart as its point.
		Transform start = Go("CameraStart", r, 0, 8, -20).transform;
		start.localRotation = Quaternion.Euler(25, 0, 0);
		GameObject intro = Go("IntroCamera", r, 0, 8, -20);
		Add<AnimationCameraListener>(intro).cameraPoint = start;
		GameObject c2 = Go("CAMERA002", r, 0, 2.5f, -7);
		Add<Camera002Listener>(c2);
		GameObject c1 = Go("CAMERA001", r, 0, 3, -6);
		c1.transform.localRotation = Quaternion.Euler(15, 0, 0);
		Add<Camera001Listener>(c1);
		Add<Camera003Listener>(Go("CAMERA003", r, 0, 2.5f, -5));
		GameObject son = Go("SonPoint", r, 0, 1, 4);
		son.transform.localRotation = Quaternion.Euler(15, 0, 0);
		managers.GetComponent<CharacterConfig>().sonPoint = son.transform;
		GameObject sky = Go("SkySphere", null, 0, 0, 50);
		// Anim turns automatic play off, so it is turned back on here and the 60-second loop spins
		// without a script.
		Anim(sky, Clip("spin", 60, WrapMode.Loop)).playAutomatically = true;
		Add<SkySphereFollow>(sky);
		GameObject stars = Go("Stars", sky.transform, 0, 30, 0);
		Add<Renderer>(stars);
		Add<StarUVListener>(stars);
		GameObject shadow = Go("Shadow", null);
		Add<Renderer>(shadow);
		Add<ShadowListener>(shadow);
	}

	static void Player()
	{
		GameObject p = Go("Player", null);
		p.layer = LayerMask.NameToLayer("Player");
		// A collider 1.8 high, centred at 0.9, so its base sits at the player's origin. The
		// kinematic body is moved by scripts, not by physics.
		Box(p, new Vector3(0, 0.9f, 0), new Vector3(0.8f, 1.8f, 0.8f), false);
		Add<Rigidbody>(p).isKinematic = true;
		// Run and idle loop, and the others play once. Run is the default clip.
		Anim(p, Clip("run", 0.6f, WrapMode.Loop), Clip("jump", 0.9f), Clip("slide", 0.8f), Clip("attack", 0.4f), Clip("idle", 1, WrapMode.Loop), Clip("fall", 1), Clip("death", 1));
		Add<PlayerAnimation>(p);
		PlayerController pc = Add<PlayerController>(p);
		GameObject magnet = Go("MagnetEffect", p.transform);
		// The magnet trigger reaches 4.5 units to each side and 6 units ahead and behind.
		Box(magnet, Vector3.zero, new Vector3(9, 3, 12), true);
		Add<CoinMagnetTrigger>(magnet);
		pc.magnetEffect = magnet;
		pc.shieldEffect = Go("ShieldEffect", p.transform);
		pc.speedUpEffect = Go("SpeedUpEffect", p.transform);
		// The effects start inactive before the player root wakes.
		foreach (GameObject e in new[] { magnet, pc.shieldEffect, pc.speedUpEffect }) e.SetActive(false);
		PlayerControllerHelper h = Add<PlayerControllerHelper>(p);
		// Each setting pairs an absolute acceleration with an absolute range: (0, 0), (0.1, 0) and
		// (0.5, 2).
		h.hmSettings = new[] { Tilt(0, 0), Tilt(0.1f, 0), Tilt(0.5f, 2) };
		Add<PlayerPowerUpListener>(p).tripTime = 3;
		GameObject c1 = Go("CAMERA001", p.transform, 0, 3, -6);
		c1.transform.localRotation = Quaternion.Euler(15, 0, 0);
		GameObject cp = Go("CameraPoint", p.transform, 0, 2.5f, -5);
		cp.transform.localRotation = Quaternion.Euler(10, 0, 0);
		Add<MonoRecordListener>(cp);
		HairLocalPosition_Listener hair = Add<HairLocalPosition_Listener>(Go("Hair", p.transform));
		hair.localPosition = new Vector3(0, 1.7f, -0.1f);

		// The dragon starts 30 units behind the player's start.
		GameObject d = Go("Dragon", null, 0, 0, -30);
		Box(d, new Vector3(0, 1, 0), new Vector3(2, 2, 3), false);
		Add<DragonAutoMove>(d);
		Add<ChaseController>(d);
		Add<DragonRelivePointGetter>(d);
	}

	static HormoveSettings Tilt(float acc, float range)
	{
		HormoveSettings s = new HormoveSettings();
		s.absAccelerate = acc;
		s.absRange = range;
		return s;
	}

	static TaskInfo[] TaskInfos(int n, string name)
	{
		TaskInfo[] t = new TaskInfo[n];
		for (int i = 0; i < n; i++)
		{
			t[i] = new TaskInfo();
			t[i].TaskName = name + (i + 1);
			t[i].TaskXode = i + 1;
		}
		return t;
	}

	const string goals = "Run 1000|Collect 50 coins|Score 3500|Run 1000|Collect 1500 coins|Score 15000|Run 500 without coins|Score 30000|Run 1500 without coins|Run 3000|Collect 250 coins|Relive once|Collect 1000 coins|Run 6000|Speed up once|No coins, no relive|Jump 20 times|Run 10000|Run 80000|Collect 25000 coins|Speed up twice|Jump 20 times|Defeat 5 foes|Use a magnet|Run 10000|Relive once|Defeat 10 foes|Run 3000 without coins|Score 50000|Double your coins|Run 3000|Collect 250 coins|Die twice|Jump 50 times|Run 6000|Speed up once|Run 5000 without coins|Defeat 25 foes|Run 20000|Use a magnet|Collect 1000 coins|Relive twice";

	static taskInfo[] DailyTasks()
	{
		// The 42 goals fill 14 days of 3 awards each, in order. Day d, award i takes goal d*3+i
		// and 100*(i+1) coins. Day 2 thus gets "Run 500 without coins", "Score 30000" and "Run
		// 1500 without coins" for 100, 200 and 300 coins.
		string[] g = goals.Split('|');
		taskInfo[] t = new taskInfo[14];
		for (int d = 0; d < 14; d++)
		{
			t[d] = new taskInfo();
			t[d].dt = (DailyTask)d;
			t[d].aInfos = new task_awardInfo[3];
			for (int i = 0; i < 3; i++)
			{
				t[d].aInfos[i] = new task_awardInfo();
				t[d].aInfos[i].coinAward = 100 * (i + 1);
				t[d].aInfos[i].discription = g[d * 3 + i];
			}
		}
		return t;
	}

	/// <summary>
	/// What a scene load does for the retry and menu buttons: once the button's blink ends the
	/// whole scene is loaded again (between two frames).
	/// </summary>
	class LevelLoad : MonoBehaviour
	{
		IEnumerator OnClick()
		{
			// After one frame, and then for as long as the button's UIFadeManager is fading, it
			// waits. The flag is then seen after the next step in Commands.Frames, which rebuilds
			// the stage.
			yield return null;
			UIFadeManager f = GetComponent<UIFadeManager>();
			while (f && f.isFading) yield return null;
			reload = true;
		}
	}
}

/// <summary>
/// Marks a screen root (a menu, the HUD, the start screen) for the show command.
/// </summary>
public class ScreenRoot : MonoBehaviour
{
	public static List<ScreenRoot> all = new List<ScreenRoot>();

	/// <summary>
	/// Registered on Awake, so a root appears only once it has been activated. OnDestroy takes it
	/// off the list again.
	/// </summary>
	void Awake() { all.Add(this); }

	void OnDestroy() { all.Remove(this); }
}
