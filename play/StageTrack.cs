/*
 * Builds the game's objects in code. TrackPrefabs makes the hero, coin, power-up, blade and boss
 * prefabs and the track pieces, and Track then builds the scene's first piece with its training
 * triggers and scenery. Each piece comes from Piece, which puts guide points, an exit, ground,
 * side walls and a relive getter under one root. The helpers Ground, Zone and Thing add box
 * colliders sized from their arguments, and the static fields keep the made objects for the rest
 * of the partial class.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The track: pieces along +z with guide points every 2 units (facing up the track, normal up),
/// ground and side walls on the Protect layer, and what the pieces hold; the boss section; the
/// prefabs the scripts instantiate.
/// </summary>
public static partial class Stage
{
	/// <summary>
	/// The order matters: heroPrefabs follows it index for index, and index 0 becomes the
	/// character-selection default preview.
	/// </summary>
	static string[] heroes = { "Knight_01", "Archer_02", "Mage_03" };
	/// <summary>
	/// Names that the start piece lists in its teamNameList; TrackPrefabs builds a Piece under each
	/// of these names.
	/// </summary>
	static string[] cycle = { "Coins", "PowerUp", "Jump", "Barrier", "Pit", "Tube" };
	static GameObject[] heroPrefabs;
	static GameObject coin, bigCoin, hitEffect, startScenery, heroScene, wave;
	static Boss01_AI_Listener boss;
	static PlatformLink bossEntrance, bossArena, bossExit;
	/// <summary>
	/// Forward is world up and up is world +z, so each guide point's up is the running direction
	/// and its forward the surface normal.
	/// </summary>
	static Quaternion guide = Quaternion.LookRotation(Vector3.up, Vector3.forward);
	static int protect = LayerMask.NameToLayer("Protect");

	/// <summary>
	/// Lays count guide points and an Exit one step past the last. For count 20 the points get z 0
	/// to 38 and the exit z 40. Ground then spans -1 to 39 (centre 19, length 40), and each wall is
	/// centred at z count-1 with length count*2, so ground and walls cover the same stretch.
	/// </summary>
	static PlatformLink Piece(string name, int count, bool ground = true)
	{
		GameObject root = Go(name, null);
		PlatformLink link = Add<SimpleLink>(root);
		Transform t = root.transform;
		for (int i = 0; i <= count; i++)
		{
			Transform p = Go(i < count ? "Point" + i : "Exit", t, 0, 0, i * 2).transform;
			p.localRotation = guide;
			if (i < count) link.walkGuidarPoints.Add(p);
			else link.exits = new[] { p };
		}
		if (ground) Ground(t, -1, count * 2 - 1);
		// s is -1 then 1, giving walls at x -4.5 and 4.5. They are one unit thick, so their inner
		// faces sit at ±4, the edges of the 8-wide ground.
		for (int s = -1; s <= 1; s += 2)
		{
			GameObject w = Go(s < 0 ? "WallL" : "WallR", t, 4.5f * s, 2, count - 1);
			w.layer = protect;
			Box(w, Vector3.zero, new Vector3(1, 4, count * 2), false);
		}
		Add<RelivePointGetter>(Zone(t, "ReliveGetter", 4, 1));
		if (Engine.buildingPrefabs) Resources.Register(name, root);
		return link;
	}

	/// <summary>
	/// Centres a box halfway between from and to, with length to - from. Being one unit thick and
	/// centred half a unit down, its top face lies at the piece's height.
	/// </summary>
	static void Ground(Transform t, float from, float to)
	{
		GameObject g = Go("Ground", t, 0, -0.5f, (from + to) / 2);
		g.layer = protect;
		Box(g, Vector3.zero, new Vector3(8, 1, to - from), false);
		Add<InfiniteObject>(g);
	}

	/// <summary>
	/// Makes a trigger box raised by half its height, so its bottom rests on the piece at local z;
	/// depth runs along the track.
	/// </summary>
	static GameObject Zone(Transform t, string name, float z, float depth, float height = 2, float width = 7)
	{
		GameObject g = Go(name, t, 0, 0, z);
		Box(g, new Vector3(0, height / 2, 0), new Vector3(width, height, depth), true);
		return g;
	}

	/// <summary>
	/// Makes a parentless root whose box is raised the same way, so the object stands on its
	/// origin.
	/// </summary>
	static GameObject Thing(string name, Vector3 size, bool trigger, int layer = 0)
	{
		GameObject g = Go(name, null);
		g.layer = layer;
		Box(g, new Vector3(0, size.y / 2, 0), size, trigger);
		return g;
	}

	static void TrackPrefabs()
	{
		heroPrefabs = new GameObject[heroes.Length];
		for (int i = 0; i < heroes.Length; i++)
		{
			GameObject h = heroPrefabs[i] = Go(heroes[i], null);
			Anim(h, Clip("idle", 1, WrapMode.Loop), Clip("run", 0.6f, WrapMode.Loop));
			Add<PlayerAnimation>(h);
			Add<HairLocalPosition_Listener>(Go("Hair", h.transform, 0, 1.7f, 0)).localPosition = new Vector3(0, 1.7f, -0.1f);
		}
		hitEffect = Go("HitEffect", null);
		coin = Thing("Coin", Vector3.one, true, LayerMask.NameToLayer("Coin"));
		Add<CoinObject>(coin);
		bigCoin = Thing("BigCoin", Vector3.one * 1.5f, true, LayerMask.NameToLayer("Coin"));
		Add<CoinObject>(bigCoin);
		Go("Shine", bigCoin.transform);
		Tex("1W");
		wave = Thing("SwordWave", new Vector3(7, 2, 1), true);
		Add<BLADE_LISTENER>(wave).speed = 1.5f;

		startScenery = Go("StartScenery", null, 0, 0, 10);
		Go("Castle", startScenery.transform, 0, 0, 30);
		heroScene = Go("HeroScene", null, 200, 0, 0);
		CharacterSelectionSceneryListener cs = Add<CharacterSelectionSceneryListener>(heroScene);
		cs.selectionEffect = hitEffect;
		cs.defaultPreviewPlayer = heroPrefabs[0];
		cs.playerTransform = Go("HeroPoint", heroScene.transform, 0, 0, 5).transform;
		cs.playerTransform.localRotation = Quaternion.Euler(0, 180, 0);
		cs.cameraTransform = Go("HeroCamera", heroScene.transform, 0, 1.5f, 0).transform;

		// Each power-up is placed at height 0.2. Index i becomes PowerUpTypes value i, so pus has
		// to follow that enum's order for names and types to match.
		PowerUpListener pu = Add<PowerUpListener>(Piece("PowerUp", 20).gameObject);
		pu.appearanceProbs = new AppearanceProbability[4];
		pu.probablity = new float[] { 0.3f, 0.3f, 0.3f, 0.3f };
		string[] pus = { "DoubleCoins", "Magnet", "Shield", "SpeedUp" };
		for (int i = 0; i < 4; i++)
		{
			GameObject p = Thing(pus[i], new Vector3(7, 2, 1), true);
			p.transform.position = new Vector3(0, 0.2f, 0);
			pu.appearanceProbs[i] = Add<AppearanceProbability>(p);
			pu.appearanceProbs[i].powerUpType = (PowerUpTypes)i;
		}

		Piece("Coins", 20);

		Transform j = Piece("Jump", 20).transform;
		// The hint zone covers z 4 to 8, then a half-unit-high pad at z 14 carries both jump
		// triggers.
		Add<TutorialTrigger>(Zone(j, "JumpHint", 6, 4)).tutorialType = TutorialType.Jump;
		GameObject pad = Zone(j, "JumpPad", 14, 1, 0.5f);
		Add<JumpTrigger>(pad);
		Add<obstacleJumpTrigger>(pad);

		Transform b = Piece("Barrier", 20).transform;
		// The barrel's up runs along the track (local z is down); its relive getter hears the crash first.
		Transform group = Go("BarrierGroup", b, 0, 0, 20).transform;
		GameObject barrel = Go("Barrel", group);
		Box(barrel, new Vector3(0, 0, -0.6f), new Vector3(1.6f, 1, 1.2f), true);
		Add<obstaclePointGetter>(barrel);
		Add<DeathTrigger>(barrel);
		GameObject safe = Go("SafeBox", group);
		// The safe box's collider starts switched off; it is handed only to the BarrelListener.
		Box(safe, new Vector3(0, 0, -0.6f), new Vector3(2, 4, 1.2f), false).enabled = false;
		group.localRotation = Quaternion.Euler(90, 0, 0);
		Add<BarrelListener>(barrel).safeBox = safe.GetComponent<BoxCollider>();

		// Built without ground so the two strips leave a gap from z 17 to 23. The six-deep PitHole
		// at z 20 fills exactly that gap, and the cliff getter at z 10 sends a relive to guide
		// point 4 (z 8), before the hole.
		PlatformLink pit = Piece("Pit", 20, false);
		pit.cliff = true;
		Ground(pit.transform, -1, 17);
		Ground(pit.transform, 23, 39);
		Add<DeathTrigger>(Zone(pit.transform, "PitHole", 20, 6, 0.4f));
		Add<CliffPointGetter>(Zone(pit.transform, "CliffGetter", 10, 1)).relivePoint = pit.walkGuidarPoints[4];

		GameObject tube = Piece("Tube", 20).gameObject;
		tube.tag = "TubeRoad";
		Add<TUBE_MIDDLE_ATTRACT>(tube);
		Add<standAloneRelivePointGuidar>(tube);

		// The boss pieces get only guide points, ground and walls. The exit piece is half as long
		// (10 points, 20 units) and holds the BossModeExit zone at z 4.
		bossEntrance = Piece("BossEntrance", 20);
		bossArena = Piece("BossArena", 20);
		bossExit = Piece("BossExit_ED", 10);
		Add<BossModeExit>(Zone(bossExit.transform, "BossModeExit", 4, 2));

		// Escort has a solid collider, while Foe has a trigger that also kills; both report hits
		// with the shared hitEffect.
		GameObject escort = Thing("Escort", new Vector3(1, 1.5f, 1), false);
		Add<EnemyCollisionEvent>(escort).hitEffect = hitEffect;
		GameObject foe = Thing("Foe", new Vector3(1.2f, 1.8f, 1), true);
		Add<DeathTrigger>(foe);
		Add<EnemyCollisionEvent>(foe).hitEffect = hitEffect;
		GameObject att = Thing("BossAttack", new Vector3(1.2f, 1.2f, 1.2f), true);
		ATT01_AI_Listener aal = Add<ATT01_AI_Listener>(att);

		GameObject bo = Thing("Boss", new Vector3(2, 3, 2), false);
		Add<BossColliderListener>(bo).breakAttackEffect = hitEffect;
		boss = Add<Boss01_AI_Listener>(bo);
		boss.samplerEnemies = new[] { escort };
		boss.Enemies = new[] { foe };
		boss.aalListener = aal;
		boss.npcPoints = new Transform[3];
		// i - 1 gives x -1, 0 and 1. The middle point sits higher, at 3.5, and the outer ones at
		// 2, all one unit behind the boss.
		for (int i = 0; i < 3; i++) boss.npcPoints[i] = Go("NpcPoint" + i, bo.transform, i - 1, i == 1 ? 3.5f : 2, -1).transform;
		boss.targetTransform = Go("FocusPoint", bo.transform, 0, 3, 6).transform;
		// The beaten boss runs slower than the player, falls behind and goes with its released piece.
		boss.escapeSpeed = 0.3f;
		boss.runClip = Clip("run", 0.6f, WrapMode.Loop);
		boss.underAtkClip = Clip("underAttack", 0.5f);
		boss.attack01Clip = Clip("attack01", 1);
		boss.AttackToMove = Clip("attackToMove", 0.5f);
		boss.thisAnimation = Anim(bo, boss.runClip, boss.underAtkClip, boss.attack01Clip, boss.AttackToMove);
	}

	/// <summary>
	/// The scene's first piece: the training boxes and the exit trigger, then the cycle of pieces.
	/// </summary>
	static void Track()
	{
		// Forty points make the start piece 80 units long.
		PlatformLink start = Piece("Start", 40);
		start.teamNameList.AddRange(cycle);
		Transform t = start.transform;
		List<GameObject> train = new List<GameObject>();
		TrainItem[] items = { TrainItem.itemUp, TrainItem.itemDown, TrainItem.itemLeft, TrainItem.itemRight };
		for (int i = 0; i < 4; i++)
		{
			// Training boxes sit at z 12, 24, 36 and 48 in up, down, left, right order, with the
			// exit trigger after them at 64. TrainManager receives them in that same order.
			GameObject box = Zone(t, "Train" + items[i], 12 + 12 * i, 1);
			Add<TrainBoxTrigger_Listener>(box).trainItem = items[i];
			train.Add(box);
		}
		GameObject exit = Zone(t, "TrainExit", 64, 1);
		Add<TrainExitPlatformListener>(exit);
		train.Add(exit);
		Add<TrainManager>(managers).trainObjects = train.ToArray();
		Routine_Random rr = Add<Routine_Random>(Go("Environment", t, 0, 0, 40));
		// One routine per landscape, each made of a trees object and a sky object under
		// Environment at z 40, collected by Routine_Random.
		foreach (string e in new[] { "Forest", "Desert", "Snow" })
		{
			routineInfo ri = new routineInfo();
			ri.routineDisplays = new[] { Go(e + "Trees", rr.transform), Go(e + "Sky", rr.transform) };
			rr.rInfoList.Add(ri);
		}
	}
}
