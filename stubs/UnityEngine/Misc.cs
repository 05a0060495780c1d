// Stand-ins for small Unity types: SerializeField, AudioClip (a name only) and BoxCollider (a size only).
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute { }
	public class AudioClip : Object { }

	public class BoxCollider : Component
	{
		public Vector3 size { get; set; }
	}
}
