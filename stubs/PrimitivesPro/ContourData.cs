// Stand-in for the outside mesh-cutting library (PrimitivesPro): only what ExplodeCUT uses.
using System.Collections.Generic;
using UnityEngine;

namespace PrimitivesPro.MeshCutting
{
	/// <summary>
	/// The loops of cut edges left by the last cut, in the cut object's local space. Each loop
	/// lists its points in order; a closed loop does not repeat its first point.
	/// </summary>
	public class ContourData
	{
		public List<Vector3[]> Contours = new List<Vector3[]>();
		public List<bool> Closed = new List<bool>();
	}
}
