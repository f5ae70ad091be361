// Stand-in for the engine's player loop, driven by the start and by tests: Reset, Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs one frame per Step. Each frame advances time and input, starts new scripts, then runs
	/// FixedUpdate, trigger messages, Update, LateUpdate, ordinary coroutines, OnGUI, end-of-frame
	/// coroutines and animations, and ends with deferred destroys. Reset destroys every non-prefab
	/// object and clears coroutines, queues, time and input. Callbacks are found by reflection and
	/// cached per type, name and argument type.
	/// </summary>
	public static class Engine
	{
		// objects made while this is set are prefabs: kept out of the scene until instantiated
		public static bool buildingPrefabs;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> doomed = new List<Object>();
		static HashSet<Object> dying = new HashSet<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string, Type, bool), MethodInfo> methods = new Dictionary<(Type, string, Type, bool), MethodInfo>();
		static bool inFrame, endPhase;

		public static void Reset()
		{
			while (objects.Exists(g => !g.transform.root.go.asset))
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parentT == null && !go.asset) DestroyNow(go);
			coroutines.Clear();
			doomed.Clear();
			touching.Clear();
			buildingPrefabs = false;
			Time.Reset();
			Input.Reset();
		}

		public static void Step()
		{
			inFrame = true;
			Time.frameCount++;
			// Each step is one fixed step: deltaTime equals fixedDeltaTime and FixedUpdate runs
			// exactly once, whereas Unity can run it zero or several times a frame.
			Time.deltaTime = Time.fixedDeltaTime;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			Starts();
			Phase("FixedUpdate");
			Triggers();
			Starts();
			Phase("Update");
			Phase("LateUpdate");
			// Coroutines waiting on null or seconds resume after LateUpdate here, whereas Unity
			// resumes them after Update and before LateUpdate.
			Resume(false);
			Phase("OnGUI");
			endPhase = true;
			Resume(true);
			endPhase = false;
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is Animation a && a.enabled) a.Advance(Time.deltaTime);
			while (doomed.Count > 0)
			{
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			inFrame = false;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && mb.isOn && !mb.destroyed) yield return mb;
		}

		static void Starts()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && mb.isOn && !mb.started && !mb.destroyed) { mb.started = true; Callback(mb, "Start"); }
						else if (c is Animation a && a.enabled && !a.started) { a.started = true; if (a.playAutomatically) a.Play(); }
		}

		static void Phase(string method)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.started && mb.isOn) Callback(mb, method);
		}

		static void Triggers()
		{
			var cols = new List<(Collider c, Bounds b)>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && col.enabled && !col.destroyed) cols.Add((col, col.bounds));
			cols.Sort((p, q) => p.b.min.x.CompareTo(q.b.min.x));
			var now = new HashSet<(Collider, Collider)>();
			var enter = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
			{
				Collider a = cols[i].c;
				float maxX = cols[i].b.max.x;
				for (int j = i + 1; j < cols.Count && cols[j].b.min.x <= maxX; j++)
				{
					Collider b = cols[j].c;
					// A pair needs only one trigger and overlapping boxes here, whereas Unity also
					// requires a Rigidbody on one side and tests the real shapes; this stub sends
					// no OnTriggerStay.
					if (!a.isTrigger && !b.isTrigger || a.go == b.go || !cols[i].b.Intersects(cols[j].b)) continue;
					Rigidbody ra = a.attachedRigidbody;
					if (ra != null && ra == b.attachedRigidbody) continue;
					var key = a.id < b.id ? (a, b) : (b, a);
					now.Add(key);
					if (!touching.Contains(key)) enter.Add(key);
				}
			}
			var live = new HashSet<Collider>();
			foreach (var e in cols) live.Add(e.c);
			var exit = new List<(Collider, Collider)>();
			foreach (var key in touching)
				if (!now.Contains(key) && live.Contains(key.Item1) && live.Contains(key.Item2)) exit.Add(key);
			touching = now;
			foreach (var key in enter) { TriggerMessage(key.Item1, key.Item2, "OnTriggerEnter"); TriggerMessage(key.Item2, key.Item1, "OnTriggerEnter"); }
			foreach (var key in exit) { TriggerMessage(key.Item1, key.Item2, "OnTriggerExit"); TriggerMessage(key.Item2, key.Item1, "OnTriggerExit"); }
		}

		static void TriggerMessage(Collider self, Collider other, string method)
		{
			Rigidbody rb = self.attachedRigidbody;
			TriggerMessage(self.go, other, method);
			if (rb != null && rb.go != self.go) TriggerMessage(rb.go, other, method);
		}

		static void TriggerMessage(GameObject go, Collider other, string method)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Callback(mb, method, other);
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			var list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform t in list[i].transform.children) list.Add(t.go);
			return list;
		}

		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
		{
			var key = (type, name, value?.GetType(), hasValue);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			MethodInfo none = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 && none == null) none = m;
					if (hasValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { found = m; break; }
				}
			if (found == null) found = none;
			methods[key] = found;
			return found;
		}

		internal static void Callback(MonoBehaviour mb, string method, object value = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, value, value != null);
			if (m != null) Call(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
		}

		internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object r;
			try { r = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); return; }
			if (r is IEnumerator routine) mb.StartCoroutine(routine);
		}

		internal static void Advance(Coroutine co)
		{
			co.waitFor = null;
			co.endOfFrame = false;
			co.resumeTime = 0f;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Console.Error.WriteLine(e); co.done = true; break; }
				if (co.done) break;
				if (!more)
				{
					co.stack.Pop();
					co.done = co.stack.Count == 0;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
				co.resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
				else if (y is WaitForEndOfFrame) { co.endOfFrame = true; co.resumeFrame = Time.frameCount + (inFrame && !endPhase ? 0 : 1); }
				else if (y is Coroutine || y is WWW) { co.waitFor = y; co.resumeFrame = Time.frameCount; }
				break;
			}
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.endOfFrame != endOfFrame || Time.frameCount < co.resumeFrame || Time.time < co.resumeTime) continue;
				if (co.waitFor is Coroutine inner && !inner.done || co.waitFor is WWW www && !www.isDone) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(GameObject go, MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == mb || go != null && co.owner.go == go) co.done = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj || !dying.Add(obj)) return;
			try
			{
				if (obj is GameObject go)
				{
					List<GameObject> tree = Tree(go);
					foreach (GameObject g in tree)
						foreach (Component c in g.components.ToArray())
							if (c is MonoBehaviour mb && mb.isOn) { mb.isOn = false; Callback(mb, "OnDisable"); }
					foreach (GameObject g in tree)
					{
						StopCoroutines(g, null);
						foreach (Component c in g.components.ToArray())
							if (c is MonoBehaviour mb && mb.awoken) Callback(mb, "OnDestroy");
					}
					foreach (GameObject g in tree)
					{
						foreach (Component c in g.components) c.destroyed = true;
						g.destroyed = true;
						objects.Remove(g);
					}
					if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				}
				else if (obj is Component c)
				{
					// Unity refuses to destroy a Transform and logs an error, while this stub
					// returns silently.
					if (c is Transform) return;
					if (c is MonoBehaviour mb)
					{
						if (mb.isOn) { mb.isOn = false; Callback(mb, "OnDisable"); }
						StopCoroutines(null, mb);
						if (mb.awoken) Callback(mb, "OnDestroy");
					}
					c.destroyed = true;
					c.go.components.Remove(c);
				}
				else obj.destroyed = true;
			}
			finally { dying.Remove(obj); }
		}
	}
}
