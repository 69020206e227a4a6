// Stand-in for the Unity engine: plain physics. Rigidbodies are integrated each fixed step
// (forces, gravity, drag, velocity into position, angular velocity into rotation); colliders' world
// boxes are overlap-tested after it. When two colliders start to overlap and one side has a
// Rigidbody: OnTriggerEnter(Collider) if either is a trigger, else OnCollisionEnter(Collision),
// sent to both objects and to the object holding the attached Rigidbody (Exit likewise when they
// part). There is no collision response: nothing is pushed apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse }

	public partial class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public float maxAngularVelocity = 7;
		Vector3 force, torque;


		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) force += f / mass;
			else if (mode == ForceMode.Acceleration) force += f;
			else velocity += f / mass;
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
		public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * f, mode);
		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddRelativeForce(new Vector3(x, y, z), mode);

		/// <summary>
		/// Torque in world axes; the body's inertia is taken as its mass.
		/// </summary>
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) torque += t / mass;
			else if (mode == ForceMode.Acceleration) torque += t;
			else angularVelocity += t / mass;
		}
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddTorque(new Vector3(x, y, z), mode);
		public void AddRelativeTorque(Vector3 t, ForceMode mode = ForceMode.Force) => AddTorque(transform.rotation * t, mode);
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddRelativeTorque(new Vector3(x, y, z), mode);


		internal void Integrate(float dt)
		{
			if (!isKinematic)
			{
				velocity += force * dt;
				if (useGravity) velocity += Physics.gravity * dt;
				velocity *= Mathf.Clamp01(1 - drag * dt);
				transform.position += velocity * dt;
				angularVelocity += torque * dt;
				angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
				angularVelocity = Vector3.ClampMagnitude(angularVelocity, maxAngularVelocity);
				float w = angularVelocity.magnitude;
				if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			}
			force = torque = Vector3.zero;
		}
	}

	public partial struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Intersects(Bounds b) =>
			min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
	}

	public abstract partial class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		/// <summary>
		/// The Rigidbody on this object or the nearest parent.
		/// </summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
				return null;
			}
		}
		/// <summary>
		/// The world box around the collider.
		/// </summary>
		public abstract Bounds bounds { get; }

		protected Bounds WorldBox(Vector3 center, Vector3 size)
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 w = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
				max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds => WorldBox(center, size);
	}

	public partial class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds => WorldBox(center, new Vector3(radius, radius * 2, radius * 2));
	}

	public partial struct ContactPoint
	{
		public Vector3 normal;
	}

	public partial class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Rigidbody rigidbody => collider.attachedRigidbody;
		public ContactPoint[] contacts { get; internal set; }
	}

	public static partial class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Clear() => touching.Clear();

		internal static void Step(float dt)
		{
			var live = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed).ToList();
			foreach (var rb in live.OfType<Rigidbody>()) rb.Integrate(dt);
			var colliders = live.OfType<Collider>().Where(c => c.enabled).ToList();
			var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
			var boxes = colliders.Select(c => c.bounds).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j]) continue;
					if (!boxes[i].Intersects(boxes[j])) continue;
					var pair = (colliders[i], colliders[j]);
					now.Add(pair);
					if (!touching.Contains(pair)) Send(colliders[i], colliders[j], boxes[i], boxes[j], "Enter");
				}
			foreach (var pair in touching.Where(p => !now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed).ToList())
				Send(pair.Item1, pair.Item2, pair.Item1.bounds, pair.Item2.bounds, "Exit");
			touching = now;
		}

		static void Send(Collider a, Collider b, Bounds ba, Bounds bb, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			Deliver(a, b, ba, bb, trigger, phase);
			Deliver(b, a, bb, ba, trigger, phase);
		}

		static void Deliver(Collider self, Collider other, Bounds bs, Bounds bo, bool trigger, string phase)
		{
			object arg = other;
			if (!trigger)
			{
				Vector3 d = bs.center - bo.center;
				Vector3 lo = new Vector3(Math.Max(bs.min.x, bo.min.x), Math.Max(bs.min.y, bo.min.y), Math.Max(bs.min.z, bo.min.z));
				Vector3 hi = new Vector3(Math.Min(bs.max.x, bo.max.x), Math.Min(bs.max.y, bo.max.y), Math.Min(bs.max.z, bo.max.z));
				Vector3 depth = hi - lo;
				// The normal lies on the axis where the two world boxes overlap least, ties going
				// to y and then x, and it points from the other box's centre towards this one's.
				// Unity takes contact normals from the colliders' real shapes. Example: overlap
				// depths (2, 0.3, 5) with this centre higher give (0, 1, 0).
				Vector3 normal = depth.y <= depth.x && depth.y <= depth.z ? new Vector3(0, Math.Sign(d.y), 0)
					: depth.x <= depth.z ? new Vector3(Math.Sign(d.x), 0, 0) : new Vector3(0, 0, Math.Sign(d.z));
				arg = new Collision
				{
					collider = other,
					contacts = new[] { new ContactPoint { normal = normal } }
				};
			}
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			var targets = new List<GameObject> { self.gameObject };
			GameObject holder = self.attachedRigidbody?.gameObject;
			if (holder != null && holder != self.gameObject) targets.Add(holder);
			foreach (var g in targets)
				foreach (var m in g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
					Engine.Call(m, message, arg);
		}
	}
}
