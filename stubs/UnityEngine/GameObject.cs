// Stand-in for Unity's GameObject: a named node of the world with a Transform, components and an active flag.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineLoop.World.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was) EngineLoop.AwakeTree(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var c in components)
				if (c is T t) return t;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			if (c is MonoBehaviour mb) EngineLoop.AwakeOne(mb);
			return c;
		}

		// "A/B" finds the object whose path of names ends with "/A/B" or is "A/B".
		public static GameObject Find(string name)
		{
			foreach (var go in EngineLoop.World)
			{
				if (!go.activeInHierarchy) continue;
				if (name.Contains('/') ? go.Path() == name || go.Path().EndsWith("/" + name) : go.name == name) return go;
			}
			return null;
		}

		string Path() => transform.parent == null ? name : transform.parent.gameObject.Path() + "/" + name;
	}
}
