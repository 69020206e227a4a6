// Stand-in for the outside mesh-cutting library (PrimitivesPro): only what ExplodeCUT uses.
using System.Collections.Generic;
using UnityEngine;

namespace PrimitivesPro.MeshCutting
{
	/// <summary>
	/// Splits an object's mesh in two along a plane.
	/// </summary>
	public class MeshCutter
	{
		// Distance under which a vertex counts as on the plane, and two contour points as one.
		private const float Epsilon = 1e-4f;

		/// <summary>
		/// Cuts obj's MeshFilter mesh along plane (world space). cut0 gets the side the plane's
		/// normal points to, cut1 the other side: two new objects with obj's position, rotation and
		/// localScale, each with a MeshFilter (vertices, normals, uv, triangles). Triangles that
		/// cross the plane are split at the crossing. contour gets the loops of cut edges; each side is
		/// closed by a fan from the centre of each loop (the game always asks triangulateHoles and
		/// never deleteOriginal). obj is left as it is. Returns the milliseconds taken.
		/// </summary>
		public float Cut(GameObject obj, PrimitivesPro.Utils.Plane plane, bool triangulateHoles, bool deleteOriginal, out GameObject cut0, out GameObject cut1, out ContourData contour)
		{
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();

			Transform pose = obj.transform;
			Mesh source = obj.GetComponent<MeshFilter>().mesh;
			Vector3[] vertices = source.vertices;
			int[] triangles = source.triangles;

			// The plane in the mesh's local space. Two directions along it are carried over as
			// points, so a non-uniform scale still gives the right normal.
			Vector3 localPivot = pose.InverseTransformPoint(plane.Pivot);
			Vector3 along1 = Perpendicular(plane.Normal);
			Vector3 along2 = Vector3.Cross(plane.Normal, along1);
			Vector3 localAlong1 = (pose.InverseTransformPoint(plane.Pivot + along1) - localPivot).normalized;
			Vector3 localAlong2 = (pose.InverseTransformPoint(plane.Pivot + along2) - localPivot).normalized;
			Vector3 localNormal = Vector3.Cross(localAlong1, localAlong2).normalized;
			if (Vector3.Dot(localNormal, pose.InverseTransformPoint(plane.Pivot + plane.Normal) - localPivot) < 0f) {
				localNormal = -localNormal;
			}

			// Each vertex: its distance to the plane and its side (1 above, -1 below, 0 on it).
			float[] dist = new float[vertices.Length];
			int[] side = new int[vertices.Length];
			for (int i = 0; i < vertices.Length; i++) {
				dist[i] = Vector3.Dot(localNormal, vertices[i] - localPivot);
				side[i] = dist[i] > Epsilon ? 1 : (dist[i] < -Epsilon ? -1 : 0);
			}

			MeshSide above = new MeshSide(vertices, source.normals, source.uv, dist);
			MeshSide below = new MeshSide(vertices, source.normals, source.uv, dist);
			List<Vector3[]> segments = new List<Vector3[]>();

			for (int i = 0; i < triangles.Length; i += 3) {
				int[] tri = new int[] { triangles[i], triangles[i + 1], triangles[i + 2] };
				bool hasAbove = side[tri[0]] > 0 || side[tri[1]] > 0 || side[tri[2]] > 0;
				bool hasBelow = side[tri[0]] < 0 || side[tri[1]] < 0 || side[tri[2]] < 0;
				if (!hasBelow) {
					List<Corner> whole = Clip(tri, side, 1);
					above.AddPolygon(whole);
					if (hasAbove) {
						AddSegments(whole, side, above, segments);
					}
				} else if (!hasAbove) {
					below.AddPolygon(Clip(tri, side, -1));
				} else {
					List<Corner> up = Clip(tri, side, 1);
					above.AddPolygon(up);
					below.AddPolygon(Clip(tri, side, -1));
					AddSegments(up, side, above, segments);
				}
			}

			contour = new ContourData();
			ChainLoops(segments, contour);

			Vector3 capU = Perpendicular(localNormal);
			Vector3 capV = Vector3.Cross(localNormal, capU);
			for (int i = 0; i < contour.Contours.Count; i++) {
				// The loops run the way the upper side's triangles run along the cut, so the
				// upper cap runs them backwards and the lower one forwards.
				above.AddCap(contour.Contours[i], contour.Closed[i], -localNormal, true, capU, capV);
				below.AddCap(contour.Contours[i], contour.Closed[i], localNormal, false, capU, capV);
			}

			cut0 = above.Build(obj.name + "_cut0", pose);
			cut1 = below.Build(obj.name + "_cut1", pose);

			watch.Stop();
			return (float)watch.Elapsed.TotalMilliseconds;
		}

		/// <summary>
		/// A unit vector at right angles to n.
		/// </summary>
		private static Vector3 Perpendicular(Vector3 n)
		{
			return Vector3.Cross(n, Mathf.Abs(n.x) < 0.9f ? Vector3.right : Vector3.up).normalized;
		}

		/// <summary>
		/// The part of the triangle on the keep side (1 or -1) of the plane, in the triangle's
		/// order: its vertices on that side or on the plane, and the crossings of its edges.
		/// </summary>
		private static List<Corner> Clip(int[] tri, int[] side, int keep)
		{
			List<Corner> poly = new List<Corner>();
			for (int k = 0; k < 3; k++) {
				int a = tri[k];
				int b = tri[(k + 1) % 3];
				if (side[a] != -keep) {
					poly.Add(new Corner(a, -1));
				}
				if (side[a] * side[b] == -1) {
					poly.Add(new Corner(a, b));
				}
			}
			return poly;
		}

		/// <summary>
		/// Adds the polygon's edges that lie on the plane, in the polygon's order.
		/// </summary>
		private static void AddSegments(List<Corner> poly, int[] side, MeshSide mesh, List<Vector3[]> segments)
		{
			for (int k = 0; k < poly.Count; k++) {
				Corner c = poly[k];
				Corner d = poly[(k + 1) % poly.Count];
				if (c.OnPlane(side) && d.OnPlane(side)) {
					segments.Add(new Vector3[] { mesh.Position(c), mesh.Position(d) });
				}
			}
		}

		/// <summary>
		/// Joins the cut segments end to start into loops.
		/// </summary>
		private static void ChainLoops(List<Vector3[]> segments, ContourData contour)
		{
			bool[] used = new bool[segments.Count];
			for (int s = 0; s < segments.Count; s++) {
				if (used[s]) {
					continue;
				}
				used[s] = true;
				List<Vector3> loop = new List<Vector3>();
				loop.Add(segments[s][0]);
				loop.Add(segments[s][1]);
				bool closed = false;
				bool found = true;
				while (found && !closed) {
					found = false;
					for (int n = 0; n < segments.Count; n++) {
						if (!used[n] && Near(segments[n][0], loop[loop.Count - 1])) {
							used[n] = true;
							found = true;
							if (Near(segments[n][1], loop[0])) {
								closed = true;
							} else {
								loop.Add(segments[n][1]);
							}
							break;
						}
					}
				}
				contour.Contours.Add(loop.ToArray());
				contour.Closed.Add(closed);
			}
		}

		private static bool Near(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return Vector3.Dot(d, d) < Epsilon * Epsilon;
		}

		/// <summary>
		/// A corner of a clipped triangle: the source vertex A (B is -1), or the crossing of the
		/// edge A-B with the plane.
		/// </summary>
		private struct Corner
		{
			public int A;
			public int B;

			public Corner(int a, int b)
			{
				// The edge is kept in one order, so both triangles sharing it get the same point.
				if (b >= 0 && b < a) {
					A = b;
					B = a;
				} else {
					A = a;
					B = b;
				}
			}

			public bool OnPlane(int[] side)
			{
				return B >= 0 || side[A] == 0;
			}
		}

		/// <summary>
		/// The mesh of one side being built: source vertices and crossings it uses, and its
		/// triangles.
		/// </summary>
		private class MeshSide
		{
			private Vector3[] srcVertices;
			private Vector3[] srcNormals;
			private Vector2[] srcUv;
			private float[] dist;
			private Dictionary<long, int> indexOf = new Dictionary<long, int>();
			private List<Vector3> vertices = new List<Vector3>();
			private List<Vector3> normals = new List<Vector3>();
			private List<Vector2> uv = new List<Vector2>();
			private List<int> triangles = new List<int>();

			public MeshSide(Vector3[] srcVertices, Vector3[] srcNormals, Vector2[] srcUv, float[] dist)
			{
				this.srcVertices = srcVertices;
				this.srcNormals = srcNormals;
				this.srcUv = srcUv;
				this.dist = dist;
			}

			private float Share(Corner c)
			{
				return dist[c.A] / (dist[c.A] - dist[c.B]);
			}

			public Vector3 Position(Corner c)
			{
				if (c.B < 0) {
					return srcVertices[c.A];
				}
				return Vector3.Lerp(srcVertices[c.A], srcVertices[c.B], Share(c));
			}

			private Vector3 Normal(Corner c)
			{
				if (srcNormals.Length == 0) {
					return Vector3.zero;
				}
				if (c.B < 0) {
					return srcNormals[c.A];
				}
				return Vector3.Lerp(srcNormals[c.A], srcNormals[c.B], Share(c)).normalized;
			}

			private Vector2 Uv(Corner c)
			{
				if (srcUv.Length == 0) {
					return Vector2.zero;
				}
				if (c.B < 0) {
					return srcUv[c.A];
				}
				return Vector2.Lerp(srcUv[c.A], srcUv[c.B], Share(c));
			}

			private int Index(Corner c)
			{
				long key = (long)c.A * (srcVertices.Length + 1) + (c.B + 1);
				int index;
				if (!indexOf.TryGetValue(key, out index)) {
					index = AddVertex(Position(c), Normal(c), Uv(c));
					indexOf[key] = index;
				}
				return index;
			}

			private int AddVertex(Vector3 position, Vector3 normal, Vector2 texCoord)
			{
				vertices.Add(position);
				normals.Add(normal);
				uv.Add(texCoord);
				return vertices.Count - 1;
			}

			/// <summary>
			/// Adds a convex polygon (3 or 4 corners) as a fan of triangles, keeping its winding.
			/// </summary>
			public void AddPolygon(List<Corner> poly)
			{
				int first = Index(poly[0]);
				for (int k = 1; k + 1 < poly.Count; k++) {
					triangles.Add(first);
					triangles.Add(Index(poly[k]));
					triangles.Add(Index(poly[k + 1]));
				}
			}

			/// <summary>
			/// Closes a contour loop with a fan from its centre, facing normal, uv projected on
			/// the plane's axes u and v.
			/// </summary>
			public void AddCap(Vector3[] loop, bool closed, Vector3 normal, bool reverse, Vector3 u, Vector3 v)
			{
				if (loop.Length < 3) {
					return;
				}
				Vector3 centre = Vector3.zero;
				for (int k = 0; k < loop.Length; k++) {
					centre += loop[k];
				}
				centre = centre / loop.Length;
				int middle = AddVertex(centre, normal, new Vector2(Vector3.Dot(centre, u), Vector3.Dot(centre, v)));
				int first = vertices.Count;
				for (int k = 0; k < loop.Length; k++) {
					AddVertex(loop[k], normal, new Vector2(Vector3.Dot(loop[k], u), Vector3.Dot(loop[k], v)));
				}
				int count = closed ? loop.Length : loop.Length - 1;
				for (int k = 0; k < count; k++) {
					int i0 = first + k;
					int i1 = first + (k + 1) % loop.Length;
					triangles.Add(middle);
					triangles.Add(reverse ? i1 : i0);
					triangles.Add(reverse ? i0 : i1);
				}
			}

			/// <summary>
			/// A new object with the pose of the source and this side's mesh.
			/// </summary>
			public GameObject Build(string name, Transform pose)
			{
				GameObject go = new GameObject(name);
				go.transform.position = pose.position;
				go.transform.rotation = pose.rotation;
				go.transform.localScale = pose.localScale;

				Mesh mesh = new Mesh();
				mesh.vertices = vertices.ToArray();
				mesh.normals = normals.ToArray();
				mesh.uv = uv.ToArray();
				mesh.triangles = triangles.ToArray();
				mesh.RecalculateBounds();

				MeshFilter filter = go.AddComponent<MeshFilter>();
				filter.mesh = mesh;
				return go;
			}
		}
	}
}
