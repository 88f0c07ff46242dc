// Stand-in for the Unity engine's physics: box colliders, ray and sphere queries, rigid bodies that
// fall under gravity until they rest on a collider, and turn when a torque is added.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal bool live { get { return enabled && !destroyed && gameObject.active && !gameObject.asset; } }
		internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		Vector3 boxSize = Vector3.one, boxCenter = Vector3.zero;
		int measured = -1;
		public Vector3 size { get { return boxSize; } set { boxSize = value; measured = -1; } }
		public Vector3 center { get { return boxCenter; } set { boxCenter = value; measured = -1; } }
		Vector3 lo, hi;

		// The world box: the eight corners of the local box, placed by the transform.
		internal override bool Box(out Vector3 min, out Vector3 max)
		{
			int version = transform.version;
			if (measured != version) {
				lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
				hi = -lo;
				for (int i = 0; i < 8; i++) {
					Vector3 c = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 w = transform.TransformPoint(c);
					lo = new Vector3(Math.Min(lo.x, w.x), Math.Min(lo.y, w.y), Math.Min(lo.z, w.z));
					hi = new Vector3(Math.Max(hi.x, w.x), Math.Max(hi.y, w.y), Math.Max(hi.z, w.z));
				}
				measured = version;
			}
			min = lo;
			max = hi;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		public float angularDrag = 0.05f;
		internal Vector3 velocity, angularVelocity;

		// As a force over one 0.02 s physics step, on a unit inertia.
		public void AddTorque(float x, float y, float z) { angularVelocity = angularVelocity + new Vector3(x, y, z) * 0.02f; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float skin = 1e-4f;

		static IEnumerable<Collider> Colliders(int layerMask)
		{
			foreach (GameObject go in Engine.Scene())
				if ((layerMask & (1 << go.layer)) != 0)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).live) yield return (Collider)c;
		}

		// Where the ray enters the box; a box holding the origin, or with it on its surface, is missed.
		static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			t = 0;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-9f) {
					if (os[i] <= mins[i] || os[i] >= maxs[i]) return false;
					continue;
				}
				float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			t = near;
			return near > skin && near <= far;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			Vector3 d = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask)) {
				Vector3 min, max;
				float t;
				if (c.Box(out min, out max) && Enter(origin, d, min, max, out t) && t <= distance)
					hits.Add(new RaycastHit { collider = c, distance = t, point = origin + d * t });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return RaycastAll(origin, direction, distance, ~4); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, ~4); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }

		// Every box whose nearest point lies within the radius.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders(layerMask)) {
				Vector3 min, max;
				if (!c.Box(out min, out max)) continue;
				Vector3 n = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				if ((n - position).magnitude <= radius) found.Add(c);
			}
			return found.ToArray();
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, -1); }

		// One step: bodies turn, and falling ones drop, lowest first, until they rest on a box.
		internal static void Step(float dt)
		{
			if (dt <= 0f) return;
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject go in Engine.Scene())
				if (go.active)
					foreach (Component c in go.components)
						if (c is Rigidbody && !c.destroyed && !((Rigidbody)c).isKinematic) bodies.Add((Rigidbody)c);
			bodies.Sort((a, b) => a.transform.position.y.CompareTo(b.transform.position.y));
			List<Collider> all = new List<Collider>(Colliders(-1));
			foreach (Rigidbody rb in bodies) {
				Turn(rb, dt);
				if (rb.useGravity && (rb.constraints & RigidbodyConstraints.FreezePositionY) == 0) Fall(rb, dt, all);
			}
		}

		static void Turn(Rigidbody rb, float dt)
		{
			Vector3 w = rb.angularVelocity;
			if ((rb.constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
			if ((rb.constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
			if ((rb.constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
			if (w.magnitude < 1e-3f) { rb.angularVelocity = Vector3.zero; return; }
			rb.transform.rotation = Quaternion.AngleAxis((float)(w.magnitude * dt * 180.0 / Math.PI), w) * rb.transform.rotation;
			rb.angularVelocity = w * Math.Max(0f, 1f - rb.angularDrag * dt);
		}

		static void Fall(Rigidbody rb, float dt, List<Collider> all)
		{
			Collider own = rb.collider;
			Vector3 min, max;
			if (own == null || !own.live || !own.Box(out min, out max)) { rb.transform.position += rb.velocity * dt; return; }
			// The highest top under the body among the boxes it overlaps across.
			float floor = float.NegativeInfinity;
			foreach (Collider c in all) {
				Vector3 cmin, cmax;
				if (c == own || !c.live || !c.Box(out cmin, out cmax)) continue;
				if (cmin.x >= max.x - skin || cmax.x <= min.x + skin || cmin.z >= max.z - skin || cmax.z <= min.z + skin) continue;
				if (cmax.y <= min.y + 0.01f && cmax.y > floor) floor = cmax.y;
			}
			if (floor > min.y - 0.001f) { rb.velocity = Vector3.zero; return; }
			Vector3 v = rb.velocity + gravity * dt;
			float drop = -v.y * dt;
			if (min.y - drop <= floor) {
				rb.transform.position += new Vector3(0, floor - min.y, 0);
				rb.velocity = Vector3.zero;
				foreach (Component c in rb.gameObject.components.ToArray())
					if (c is MonoBehaviour) {
						System.Reflection.MethodInfo m = Engine.Method(c.GetType(), "OnCollisionEnter");
						if (m != null && m.GetParameters().Length == 0) Engine.Call(c, m);
					}
			} else {
				rb.velocity = v;
				rb.transform.position += new Vector3(0, -drop, 0);
			}
		}
	}
}
