// Stand-in for Unity's Object: a name, Instantiate (a deep copy of a GameObject hierarchy) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		// A component's name is its GameObject's name.
		public string name
		{
			get { var c = this as Component; return c != null ? c.gameObject?.name : objName; }
			set { var c = this as Component; if (c == null) objName = value; else if (c.gameObject != null) c.gameObject.name = value; }
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			var go = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copied = new List<Component>();
			var copy = CopyTree(go, map, copied);
			foreach (var c in copied) CopyFields(c, (Component)map[c], map);
			if (parent != null) copy.transform.SetParent(parent);
			EngineLoop.AwakeTree(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<Component> copied)
		{
			var copy = new GameObject(src.name) { active = src.active };
			map[src] = copy;
			map[src.transform] = copy.transform;
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localRotation = src.transform.localRotation;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				map[c] = n;
				copied.Add(c);
			}
			foreach (var child in src.transform.children)
				CopyTree(child.gameObject, map, copied).transform.SetParent(copy.transform);
			return copy;
		}

		/// <summary>
		/// Copies every declared field, private and non-serialized ones included, whereas Unity's
		/// Instantiate clones only serialized fields.
		/// </summary>
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(all))
					f.SetValue(dst, Map(f.GetValue(src), map));
		}

		// Points references into the original hierarchy at their copies; lists and arrays get new ones.
		static object Map(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out var m)) return m;
			if (v is EventDelegate ed)
			{
				var target = ed.target != null && map.TryGetValue(ed.target, out var t) ? (MonoBehaviour)t : ed.target;
				return new EventDelegate(target, ed.methodName) { call = ed.call };
			}
			if (v is Array a && a.Rank == 1)
			{
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList list && v.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) nl.Add(Map(e, map));
				return nl;
			}
			return v;
		}

		/// <summary>
		/// Takes effect at once, unlike Unity, which destroys objects after the current Update
		/// loop. Destroying a Transform is silently ignored here, where Unity logs an error.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.transform.SetParent(null);
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform) return;
				c.gameObject?.components.Remove(c);
				c.destroyed = true;
			}
			EngineLoop.DropRoutines();
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			EngineLoop.World.Remove(go);
			foreach (var c in go.components) c.destroyed = true;
			foreach (var t in go.transform.children) MarkDestroyed(t.gameObject);
		}
	}
}
