/*
 * Turns one typed line into simulated input and engine frames, then reports in text what the
 * screen and the run show. Run parses the words and drives Press, Point and Release, and each of
 * these advances one frame through Frames. Frames also rebuilds the whole stage whenever a step
 * raised Stage.reload. Show walks the registered screen roots and lists their visible labels,
 * inputs, textures and sprites. It then appends PlayerLine, which adds the player's state and
 * Ahead's list of what lies on the track within 40 units.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// One typed command: it drives the input and the frame loop, and returns what to print.
/// Pointer gestures start at the screen centre and take the frames they need.
/// </summary>
public static class Commands
{
	/// <summary>
	/// The invariant culture makes "0.5" parse, and numbers print with a dot, whatever the host
	/// locale.
	/// </summary>
	static CultureInfo inv = CultureInfo.InvariantCulture;

	public static string Run(string line)
	{
		// Null separators split on any whitespace. The limit of 3 keeps everything after the
		// second word in w[2], so "type Name some text" keeps the spaces in the text.
		string[] w = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		int n;
		float x, y;
		// The screen centre in whole pixels: Screen.width / 2 is integer division before the
		// conversion, so a screen 1025 wide gives x 512.
		Vector3 c = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		// A one-word line is matched with a trailing slash. So tap, doubletap and show only match
		// alone, and the other commands only match with an argument; "frames" on its own becomes
		// "frames/" and ends as an unknown command.
		switch (w.Length > 1 ? w[0] : w[0] + "/")
		{
		case "frames":
			// A count that doesn't parse breaks out of the switch, so the line is reported as
			// unknown.
			if (!int.TryParse(w[1], out n)) break;
			Frames(n);
			return "";
		case "swipe":
			// The direction's index picks a 100-pixel offset from the centre: left is -x, right
			// +x, up +y and down -y. The press, the one move and the release take three frames.
			int d = Array.IndexOf(new[] { "left", "right", "up", "down" }, w[1]);
			if (d < 0) break;
			Press(c);
			Point(c + new Vector3(d == 0 ? -100 : d == 1 ? 100 : 0, d == 2 ? 100 : d == 3 ? -100 : 0, 0));
			Release();
			return "";
		case "tap/":
			Press(c);
			Release();
			return "";
		case "doubletap/":
			// Two full press-and-release pairs make four frames in all.
			for (int i = 0; i < 2; i++) { Press(c); Release(); }
			return "";
		case "tilt":
			if (!float.TryParse(w[1], NumberStyles.Float, inv, out x)) break;
			// Only the x axis is set; y and z become zero. Run sets it only here, so the value
			// holds for later frames until the next tilt.
			Input.acceleration = new Vector3(x, 0, 0);
			return "";
		case "drag":
			if (!float.TryParse(w[1], NumberStyles.Float, inv, out x)) break;
			// An optional second number replaces the centre's y, so "drag -200 300" starts at the
			// centre's x and y 300.
			if (w.Length > 2 && float.TryParse(w[2], NumberStyles.Float, inv, out y)) c.y = y;
			Press(c);
			// Five equal steps reach the full offset: "drag 50" moves to +10, +20, +30, +40 and
			// +50 px. With the press and the release, a drag takes seven frames.
			for (int i = 1; i <= 5; i++) Point(c + new Vector3(x * i / 5, 0, 0));
			Release();
			return "";
		case "click":
		case "type":
			// click takes the whole rest of the line as the name, so names with spaces work. type
			// takes only the second word as the name and the rest as the text. Substring(6) skips
			// "click" and one space; a bare "click" maps to "click/" and never gets here.
			string name = w[0] == "click" ? line.Trim().Substring(6).Trim() : w[1];
			GameObject go = GameObject.Find(name);
			if (!go) return "no object named " + name;
			Collider col = go.GetComponent<Collider>();
			// An object without a collider still takes the click; only a collider that is present
			// but disabled refuses it.
			if (col && !col.enabled) return name + " takes no clicks now";
			if (w[0] == "click")
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			else
			{
				UIInput input = go.GetComponent<UIInput>();
				if (!input) return name + " is no text input";
				// With no third word the input is emptied before Submit.
				input.text = w.Length > 2 ? w[2] : "";
				input.Submit();
			}
			// One frame lets the scene react to the click or submit before the command returns.
			Frames(1);
			return "";
		case "show/":
			return Show();
		}
		// Every break above, whether for an unknown word or an argument that doesn't parse, ends
		// here.
		return "unknown command: " + line.Trim();
	}

	static void Frames(int n)
	{
		// A rebuild is checked after every step, so once a step raises Stage.reload the remaining
		// frames of the same command run on the fresh stage. An n of zero or less runs nothing.
		for (int i = 0; i < n; i++)
		{
			Engine.Step();
			if (Stage.reload) Stage.Build();
		}
	}

	static void Press(Vector3 p)
	{
		// The pointer moves first, so the press lands at p in the frame that follows.
		Input.mousePosition = p;
		Input.SetMouseButton(0, true);
		Frames(1);
	}

	static void Point(Vector3 p)
	{
		Input.mousePosition = p;
		Frames(1);
	}

	static void Release()
	{
		Input.SetMouseButton(0, false);
		Frames(1);
	}

	static string Show()
	{
		StringBuilder sb = new StringBuilder();
		// Loops over a copy of the list and skips entries that are destroyed or inactive. Every
		// root made by Stage.Menu carries the UIPanel whose alpha is read here.
		foreach (ScreenRoot r in ScreenRoot.all.ToArray())
		{
			if (!r || !r.gameObject.activeInHierarchy) continue;
			if (r.GetComponent<UIPanel>().alpha <= 0)
			{
				sb.Append("[" + r.name + "] hidden\n");
				continue;
			}
			List<string> keys = new List<string>();
			Dictionary<string, string> lines = new Dictionary<string, string>();
			// Each behaviour under the root gives at most one piece of text, keyed by its object's
			// name. Keys keep the order in which they were first seen.
			foreach (MonoBehaviour mb in r.GetComponentsInChildren<MonoBehaviour>())
			{
				string key = mb.name, text = null;
				UIWidget wd = mb as UIWidget;
				if (wd && !Visible(wd)) continue;
				if (mb is UILabel) text = ((UILabel)mb).text;
				else if (mb is UIInput) text = "[" + ((UIInput)mb).text + "]";
				else if (mb is UITexture && ((UITexture)mb).mainTexture) text = "<" + ((UITexture)mb).mainTexture.name + ">";
				else if (mb is UISprite)
				{
					UISprite s = (UISprite)mb;
					text = s.spriteName;
					// Empty fills and unnamed sprites show nothing. Sprites with one-character
					// names are keyed by their parent plus "#", so they join into one entry. A
					// partial fill adds its percent: fill 0.4 on timebar gives "timebar 40%".
					if (s.fillAmount <= 0 || string.IsNullOrEmpty(text)) continue;
					if (text.Length == 1) key = mb.transform.parent.name + "#";
					else if (s.fillAmount < 1) text += " " + Mathf.RoundToInt(s.fillAmount * 100) + "%";
				}
				if (string.IsNullOrEmpty(text)) continue;
				// A repeated key joins its texts. Keys ending in # glue them, so sprites 1, 2 and
				// 0 under ScoreDigits read "ScoreDigits: 120" in the order met; other keys use a
				// space.
				if (!lines.ContainsKey(key)) { keys.Add(key); lines[key] = text; }
				else lines[key] += key.EndsWith("#") ? text : " " + text;
			}
			if (keys.Count > 0) sb.Append("[" + r.name + "]\n");
			foreach (string k in keys) sb.Append("  " + k.TrimEnd('#') + ": " + lines[k] + "\n");
		}
		if (CharacterSelectionSceneryListener.instance)
			foreach (GameObject hero in StaticData.instance.characterPrefab)
			{
				// Only parentless objects named after a hero prefab plus "(Clone)" are reported,
				// with their yaw rounded to whole degrees.
				GameObject g = GameObject.Find(hero.name + "(Clone)");
				if (g && !g.transform.parent) sb.Append(string.Format(inv, "hero view: {0}, facing {1:0}\n", hero.name, g.transform.eulerAngles.y));
			}
		return sb.Append(PlayerLine()).ToString();
	}

	static bool Visible(UIWidget w)
	{
		// A widget is visible only if its own alpha, and the alpha of every UIPanel on it or on
		// any ancestor, is above zero.
		if (w.alpha <= 0) return false;
		for (Transform t = w.transform; t; t = t.parent)
		{
			UIPanel p = t.GetComponent<UIPanel>();
			if (p && p.alpha <= 0) return false;
		}
		return true;
	}

	static string PlayerLine()
	{
		PlayerControllerHelper h = PlayerControllerHelper.instance;
		PlayerPowerUpListener p = PlayerPowerUpListener.instance;
		DataManager dm = DataManager.instance;
		// If any of the three instances is missing, the line is just "no player".
		if (!h || !p || !dm) return "no player";
		// Lane as a fraction of the sideways range: with MaxRange 2, RealHorMove -1.5 gives -0.75,
		// printed as left. Values from -0.5 to 0.5 print as middle.
		float lane = h.RealHorMove / h.MaxRange;
		string run = !GameManager.instance.isGameActive() ? "stopped" : ValidDatas.instance.IsGamePlaying ? "running" : "paused";
		string s = string.Format(inv, "player: {0}, lane {1} ({2:0.00}), height {3:0.00}, speed {4:0.00}, distance {5}, coins {6}, score {7}, power-ups:",
			run, lane < -0.5f ? "left" : lane > 0.5f ? "right" : "middle", h.RealHorMove, h.jpHeight, h.maxForwardSpeed, dm.getDistance(), dm.getLevelCoins(), dm.getScore(true));
		string pu = "";
		// Each active timed power-up shows the rounded percent that mtPercent reports for its
		// type.
		if (p.IsMagneting) pu += " magnet " + Percent(p.mtPercent(PowerUpTypes.CoinMagnet));
		if (p.isInvincible) pu += " shield " + Percent(p.mtPercent(PowerUpTypes.Invincibility));
		if (p.isSpeedingUp) pu += " speed-up " + Percent(p.mtPercent(PowerUpTypes.SpeedIncrease));
		if (p.coinDouble) pu += " double-coins";
		if (p.IsTripping) pu += " tripped";
		s += pu.Length > 0 ? pu : " none";
		s += Ahead(h.transform, h.RealHorMove);
		DragonAutoMove dragon = DragonAutoMove.dam_Instance;
		if (dragon && dragon.enableDragon)
			s += string.Format(inv, ", chaser {0:0.0} behind", Vector3.Distance(dragon.transform.position, h.transform.position));
		return s;
	}

	/// <summary>
	/// What the view shows of the track ahead (40 units): coins, power-ups, jump pads, pits,
	/// obstacles, foes and the boss, with the lane of the track (L, M, R) when they hold one.
	/// </summary>
	static string Ahead(Transform p, float lane)
	{
		List<Collider> cols = new List<Collider>();
		foreach (PlatformLink l in PlatformLink.linkList)
			if (l) cols.AddRange(l.GetComponentsInChildren<Collider>());
		// The power-up object and the boss add their own colliders, when present, to those found
		// under the platform links.
		foreach (Component c in new Component[] { (Component)UnityEngine.Object.FindObjectOfType(typeof(AppearanceProbability)), Boss01_AI_Listener.instance })
			if (c) cols.Add(c.GetComponent<Collider>());
		SortedList<float, string> seen = new SortedList<float, string>();
		Dictionary<string, Vector2> coins = new Dictionary<string, Vector2>();
		foreach (Collider c in cols)
		{
			GameObject g = c.gameObject;
			// The first matching component decides the kind. DeathTrigger pieces wider than 3
			// units count as pits, narrower ones as obstacles.
			string what = g.GetComponent<CoinObject>() ? "coins" : g.GetComponent<AppearanceProbability>() ? "power-up" : g.GetComponent<JumpTrigger>() ? "jump pad"
				: g.GetComponent<Boss01_AI_Listener>() ? "boss" : g.GetComponent<EnemyCollisionEvent>() ? "foe" : g.GetComponent<DeathTrigger>() ? (c.bounds.size.x > 3 ? "pit" : "obstacle") : null;
			// The offset is taken from the player's position moved back by lane along its right
			// axis. With RealHorMove passed as lane, x is measured across the track rather than
			// from the player.
			Vector3 d = c.bounds.center - p.position + lane * p.right;
			float z = Vector3.Dot(d, p.forward), x = Vector3.Dot(d, p.right);
			// Unclassified colliders, and anything behind the player or more than 40 units ahead,
			// are dropped.
			if (what == null || z < 0 || z > 40) continue;
			// Pieces wider than 3 units get no lane. Others are L below x -1, R above x 1, and M
			// otherwise.
			what += c.bounds.size.x > 3 ? "" : x < -1 ? " L" : x > 1 ? " R" : " M";
			// Coins in one lane merge into one span from the nearest to the farthest, so coins M
			// at 12, 14 and 16 give "coins M 12-16". Other things are keyed by their exact
			// distance, and the first one met at a distance is kept.
			if (what.StartsWith("coins"))
				coins[what] = coins.ContainsKey(what) ? new Vector2(Mathf.Min(coins[what].x, z), Mathf.Max(coins[what].y, z)) : new Vector2(z, z);
			else if (!seen.ContainsKey(z)) seen.Add(z, string.Format(inv, "{0} {1:0}", what, z));
		}
		foreach (KeyValuePair<string, Vector2> c in coins)
			if (!seen.ContainsKey(c.Value.x)) seen.Add(c.Value.x, string.Format(inv, "{0} {1:0}-{2:0}", c.Key, c.Value.x, c.Value.y));
		// The SortedList orders the entries by distance, nearest first.
		return seen.Count == 0 ? "" : "\nahead: " + string.Join(", ", seen.Values);
	}

	static string Percent(float f)
	{
		// A value of 0.456 gives "46%".
		return Mathf.RoundToInt(f * 100) + "%";
	}
}
