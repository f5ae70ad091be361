// Stand-in for the engine's scene object: active state, layer, tag, components, lookup and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Scene object owning a Transform and a component list. activeInHierarchy walks up the parents
	/// and treats prefab assets, objects still being cloned and destroyed objects as inactive.
	/// SetActive and AddComponent pass activation to components through Refresh.
	/// </summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfValue = true;
		[NonSerialized] internal bool asset;
		[NonSerialized] internal bool building;
		[NonSerialized] Transform t;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, false)
		{
			asset = Engine.buildingPrefabs;
			Engine.objects.Add(this);
		}

		internal GameObject(string name, bool building)
		{
			this.name = name;
			this.building = building;
			t = new Transform();
			t.go = this;
			components.Add(t);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeSelf { get { return activeSelfValue; } }

		internal bool inScene { get { return !asset && !building && !destroyed; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform p = t; p != null; p = p.parentT)
					if (!p.go.activeSelfValue || !p.go.inScene) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			Refresh();
		}

		internal void Refresh()
		{
			bool live = activeInHierarchy;
			foreach (Component c in components.ToArray()) c.Refresh(live);
			if (!live) Engine.StopCoroutines(this, null);
			foreach (Transform child in t.children.ToArray()) child.go.Refresh();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent a in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(a.m_Type0) == null) AddComponent(a.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			c.Refresh(activeInHierarchy);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			foreach (GameObject go in Engine.Tree(this))
				if (go.activeInHierarchy)
				{
					Component c = go.GetComponent(type);
					if (c != null) return c;
				}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in Engine.Tree(this))
				if (includeInactive || go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T tc && !c.destroyed) list.Add(tc);
			return list.ToArray();
		}

		/// <summary>
		/// Matches the whole name only, whereas Unity also accepts a slash-separated hierarchy
		/// path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// An undefined tag just gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver, true); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, options, true); }

		void SendMessage(string methodName, object value, SendMessageOptions options, bool hasValue)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || c.destroyed) continue;
					MethodInfo m = Engine.FindMethod(c.GetType(), methodName, hasValue ? value : null, hasValue);
					if (m == null) continue;
					received = true;
					Engine.Call(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
		}
	}
}
