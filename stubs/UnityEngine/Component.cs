// Stand-in for Unity's Component and Behaviour: something attached to a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;

		public T GetComponent<T>() where T : class
		{
			return go?.GetComponent<T>();
		}
	}

	public class Behaviour : Component { }
}
