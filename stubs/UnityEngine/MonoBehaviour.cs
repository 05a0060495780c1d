// Stand-in for Unity's MonoBehaviour: a script component that gets Awake/Start/Update and runs coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartRoutine(this, routine);
	}
}
