// Stand-in for the engine's legacy animation player: named states whose time the frame loop advances.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only three wrap modes exist in this stub, unlike Unity, which also has Clamp, PingPong and
	/// ClampForever.
	/// </summary>
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public WrapMode wrapMode;
		[NonSerialized] public float time;
		[NonSerialized] public bool enabled;

		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	public class Animation : Behaviour
	{
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		AnimationClip defaultClip;
		List<AnimationState> states = new List<AnimationState>();
		[NonSerialized] internal bool started;

		public AnimationClip clip
		{
			get { return defaultClip; }
			set { defaultClip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); }
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states) if (s.name == name) return s;
				return null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) states.Add(s = new AnimationState { name = newName });
			s.clip = clip;
			s.wrapMode = clip.wrapMode;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states) if (s.enabled) return true;
				return false;
			}
		}

		public bool Play() { return defaultClip != null && Play(defaultClip.name); }

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Console.Error.WriteLine("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states) if (o != s && o.enabled) { o.enabled = false; o.time = 0f; }
			s.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; }
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if ((mode == WrapMode.Default || mode == WrapMode.Once) && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f))
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
		}
	}
}
