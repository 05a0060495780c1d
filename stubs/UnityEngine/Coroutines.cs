// Stand-in for Unity's coroutine types: Coroutine (a running routine), WaitForSeconds, WaitForFixedUpdate.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal object wait;
		internal float waitStart;
		internal int steppedFrame;
		internal Coroutine() { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }
}
