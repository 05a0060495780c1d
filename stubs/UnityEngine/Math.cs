// Stand-in for Unity's math types: Vector3, Quaternion (kept as Euler angles), Mathf and Random.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		/// <summary>
		/// This only stores the angles as given, unlike Unity's Quaternion.Euler, which builds an
		/// x, y, z, w rotation.
		/// </summary>
		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public static class Mathf
	{
		public static float Ceil(float f) => (float)System.Math.Ceiling(f);
		public static int Min(int a, int b) => a < b ? a : b;
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		public static int Range(int min, int maxExclusive) => rng.Next(min, maxExclusive);
	}
}
