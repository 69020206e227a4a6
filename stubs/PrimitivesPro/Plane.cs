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

		/// <summary>
		/// Signed distance of p from the plane, positive on the side the normal points to.
		/// </summary>
		public float Distance(Vector3 p)
		{
			return Vector3.Dot(Normal, p - Pivot);
		}
	}
}
