// Stand-in for the engine's script base: life-cycle state and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Refresh sends Awake once when the object first becomes live, then OnEnable or OnDisable on
	/// each change.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, isOn;

		internal override void Refresh(bool live)
		{
			if (destroyed) return;
			if (live && !awoken)
			{
				awoken = true;
				Engine.Callback(this, "Awake");
				live = go.activeInHierarchy && !destroyed;
			}
			bool want = live && enabled && awoken;
			if (want == isOn) return;
			isOn = want;
			Engine.Callback(this, want ? "OnEnable" : "OnDisable");
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			Engine.Advance(co);
			return co;
		}

		public void StopAllCoroutines() { Engine.StopCoroutines(null, this); }
	}
}
