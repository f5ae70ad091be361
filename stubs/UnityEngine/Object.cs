// Stand-in for the engine's base object: name, null-like destroyed objects, clone and destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base object whose bool conversion and equality treat destroyed objects as null. Instantiate
	/// clones a whole object tree and maps each original to its copy. It then copies serializable
	/// fields, redirecting references inside the tree to the copies, and activates the clone.
	/// Destroy defers removal to the end of the step, while DestroyImmediate acts at once.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && !this; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) { Object o = (Object)original.MemberwiseClone(); o.name = original.name + "(Clone)"; return o; }
			return Clone(original, go.transform.position, go.transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.lp = position;
			root.transform.lr = rotation;
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			foreach (var pair in map)
				if (pair.Value is GameObject g) g.building = false;
			Engine.objects.AddRange(Engine.Tree(root));
			root.Refresh();
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true);
			map[src] = go;
			go.activeSelfValue = src.activeSelfValue;
			go.layer = src.layer;
			go.tag = src.tag;
			Transform t = go.transform, st = src.transform;
			map[st] = t;
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in st.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		static Dictionary<Type, List<(FieldInfo, bool)>> fieldCache = new Dictionary<Type, List<(FieldInfo, bool)>>();

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			List<(FieldInfo, bool)> fields;
			if (!fieldCache.TryGetValue(from.GetType(), out fields))
			{
				fieldCache[from.GetType()] = fields = new List<(FieldInfo, bool)>();
				for (Type type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
				{
					bool engine = type.Assembly == typeof(Object).Assembly;
					foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
						if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) fields.Add((f, engine));
					}
				}
			}
			foreach (var (f, engine) in fields)
			{
				object v;
				if (CopyValue(f.GetValue(from), map, engine, out v)) f.SetValue(to, v);
			}
		}

		static bool CopyValue(object v, Dictionary<Object, Object> map, bool engine, out object result)
		{
			result = v;
			if (v == null) return true;
			Type type = v.GetType();
			if (v is string || type.IsValueType) return true;
			if (v is Object o) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
			if (v is Array a)
			{
				var na = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; CopyValue(a.GetValue(i), map, engine, out e); na.SetValue(e, i); }
				result = na;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)v) { object e; CopyValue(x, map, engine, out e); nl.Add(e); }
				result = nl;
				return true;
			}
			if ((type.Attributes & TypeAttributes.Serializable) == 0 && !engine || type.GetConstructor(Type.EmptyTypes) == null) return false;
			result = Activator.CreateInstance(type);
			CopyFields(v, result, map);
			return true;
		}

		public static void Destroy(Object obj)
		{
			if (obj && !Engine.doomed.Contains(obj)) Engine.doomed.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && c) return c;
			return null;
		}
	}
}
