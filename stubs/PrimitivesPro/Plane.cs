// Stand-in for the outside mesh-cutting library (PrimitivesPro): only what ExplodeCUT uses.
using UnityEngine;

namespace PrimitivesPro.Utils
{
	/// <summary>
	/// A cutting plane given by its normal and one point on it, in world space.
	/// </summary>
	public class Plane
	{
		public Vector3 Normal;
		public Vector3 Pivot;

		public Plane(Vector3 normal, Vector3 point)
		{
			Normal = normal.normalized;
			Pivot = point;
		}
	}
}
