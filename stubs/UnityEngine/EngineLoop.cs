// The host's frame loop (our own API, in place of Unity's player loop): scene load, frames with
// Awake/Start/Update and coroutines, key presses, messages, and reset for a fresh launch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>
		/// Each Frame advances time by this fixed amount, unlike Unity, where Time.time follows the
		/// real clock: the third frame gives a time of 0.3.
		/// </summary>
		public const float Step = 0.1f;
		public static bool QuitRequested;
		public static readonly List<Exception> Exceptions = new List<Exception>();
		internal static readonly List<GameObject> World = new List<GameObject>();
		internal static bool Loaded;
		internal static float time;
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;
		static KeyCode pressed, down;

		// Awake for every behaviour of every active object, all before any Start.
		public static void Load()
		{
			Loaded = true;
			foreach (var go in World.ToArray()) AwakeComponents(go);
		}

		public static void Frame()
		{
			frame++;
			time = frame * Step;
			down = pressed;
			pressed = KeyCode.None;
			var list = new List<MonoBehaviour>();
			foreach (var go in World.ToArray())
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is MonoBehaviour mb) list.Add(mb);
			foreach (var mb in list)
				if (mb.awoken && !mb.started && Alive(mb)) { mb.started = true; Send(mb, "Start"); }
			foreach (var mb in list)
				if (mb.started && Alive(mb)) Send(mb, "Update");
			// A routine waiting on one that ends in this pass resumes in the same frame.
			var snapshot = routines.ToArray();
			for (bool progress = true; progress; )
			{
				progress = false;
				foreach (var r in snapshot)
					if (!r.done && r.steppedFrame != frame && Ready(r)) { Advance(r); progress = true; }
			}
			routines.RemoveAll(r => r.done);
			down = KeyCode.None;
		}

		public static int RunUntilIdle(int maxFrames = 20000)
		{
			int n = 0;
			do { Frame(); n++; } while (n < maxFrames && routines.Exists(r => !r.done));
			return n;
		}

		public static void PressKey(KeyCode key) { pressed = key; }

		public static void Reset()
		{
			foreach (var go in World)
			{
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
			}
			World.Clear();
			routines.Clear();
			Exceptions.Clear();
			Loaded = false;
			QuitRequested = false;
			pressed = down = KeyCode.None;
			frame = 0;
			time = 0;
			PlayerPrefs.Forget();
		}

		// Calls a parameterless method (public or not) on every component of go that has it.
		public static void Send(GameObject go, string method)
		{
			if (go == null) return;
			foreach (var c in go.components.ToArray()) Send(c, method);
		}

		internal static bool Send(Component c, string method)
		{
			var m = FindMethod(c.GetType(), method);
			if (m == null) return false;
			try { m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null); }
			catch (Exception ex) { Record(ex); }
			return true;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethod(name, all, null, Type.EmptyTypes, null);
			return methods[(type, name)] = m;
		}

		internal static void Record(Exception ex)
		{
			Debug.LogError(ex.ToString());
			Exceptions.Add(ex);
		}

		internal static bool IsDown(KeyCode key) => key != KeyCode.None && key == down;

		internal static void AwakeOne(MonoBehaviour mb)
		{
			if (!Loaded || mb.awoken || mb.destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Send(mb, "Awake");
		}

		static void AwakeComponents(GameObject go)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb) AwakeOne(mb);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!Loaded || !go.activeInHierarchy) return;
			AwakeComponents(go);
			foreach (var t in go.transform.children.ToArray()) AwakeTree(t.gameObject);
		}

		static bool Alive(MonoBehaviour mb) => !mb.destroyed && mb.gameObject != null && mb.gameObject.activeInHierarchy;

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Coroutine { routine = routine, owner = owner };
			routines.Add(r);
			Advance(r);
			return r;
		}

		static void Advance(Coroutine r)
		{
			r.steppedFrame = frame;
			try
			{
				if (r.routine.MoveNext()) { r.wait = r.routine.Current; r.waitStart = time; }
				else r.done = true;
			}
			catch (Exception ex) { Record(ex); r.done = true; }
		}

		static bool Ready(Coroutine r)
		{
			if (r.wait is Coroutine c) return c.done;
			if (r.wait is WaitForSeconds w) return time >= r.waitStart + w.seconds - 1e-4f;
			return true;
		}

		/// <summary>
		/// Ends only the routines of destroyed owners. Unity also stops a behaviour's coroutines
		/// when its object is deactivated; here a deactivated object's routines keep running.
		/// </summary>
		internal static void DropRoutines()
		{
			foreach (var r in routines)
				if (r.owner.destroyed || r.owner.gameObject == null || r.owner.gameObject.destroyed) r.done = true;
		}
	}
}
