// Stand-in for Unity's Transform: parent and ordered children, local/world position, local rotation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform par;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get => par; set => SetParent(value); }

		public void SetParent(Transform p)
		{
			if (p == par) return;
			par?.children.Remove(this);
			par = p;
			p?.children.Add(this);
		}

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }

		// World position is the sum of the local positions up the chain.
		public Vector3 position
		{
			get { return par == null ? localPosition : par.position + localPosition; }
			set { localPosition = par == null ? value : value - par.position; }
		}

		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
	}
}
