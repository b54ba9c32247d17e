// Stand-in for Unity's physics, plain: rigid bodies integrated each fixed step, colliders as axis-aligned boxes,
// raycasts, and contacts found by overlap that send the trigger and collision messages; a moving body is kept out
// of the fixed colliders it meets (pushed out along the axis of least overlap, its spin and its speed along the top
// slowed while it rests on one).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public float mass = 1, drag = 0, angularDrag = 0.05f, maxAngularVelocity = 7;
		public bool useGravity = true, isKinematic;
		public Vector3 velocity, angularVelocity;
		Vector3 com, force, torque;

		/// <summary>
		/// The centre of mass stays at the body's origin until it is set, whereas Unity computes it
		/// from the attached colliders.
		/// </summary>
		public Vector3 centerOfMass { get { return com; } set { com = value; } }
		public Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * com; } }

		public void AddForce(Vector3 f) { force += f; }
		public void AddForceAtPosition(Vector3 f, Vector3 position)
		{
			force += f;
			torque += Vector3.Cross(position - worldCenterOfMass, f);
		}
		public Vector3 GetPointVelocity(Vector3 point) { return velocity + Vector3.Cross(angularVelocity, point - worldCenterOfMass); }

		// The inertia of a box the size of the body's colliders.
		Vector3 Inertia()
		{
			Vector3 min = Vector3.zero, max = Vector3.zero;
			bool any = false;
			foreach (Component c in GetComponentsInChildren(typeof(BoxCollider)))
			{
				BoxCollider box = (BoxCollider)c;
				if (box.attachedRigidbody != this) continue;
				Vector3 center = Quaternion.Inverse(transform.rotation) * (box.transform.TransformPoint(box.center) - transform.position);
				Vector3 half = Vector3.Scale(box.size, box.Scale()) * 0.5f;
				half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
				if (!any) { min = center - half; max = center + half; any = true; }
				else { min = Physics.Min(min, center - half); max = Physics.Max(max, center + half); }
			}
			// Only box colliders count toward the inertia, and a body with none is treated as a
			// unit cube. Unity derives the inertia tensor from every attached collider.
			Vector3 s = any ? max - min : Vector3.one;
			return new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (mass / 12f);
		}

		internal void Integrate(float dt)
		{
			if (!isKinematic)
			{
				velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
				velocity *= Mathf.Clamp01(1 - drag * dt);
				Quaternion r = transform.rotation, inv = Quaternion.Inverse(r);
				Vector3 inertia = Inertia(), t = inv * torque, w = inv * angularVelocity;
				w += new Vector3(t.x / inertia.x, t.y / inertia.y, t.z / inertia.z) * dt;
				angularVelocity = r * w * Mathf.Clamp01(1 - angularDrag * dt);
				if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
				Vector3 c = worldCenterOfMass + velocity * dt;
				float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
				if (angle > 0) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity.normalized) * r;
				transform.position = c - transform.rotation * com;
			}
			force = torque = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger, enabled = true;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}
		internal Vector3 Scale()
		{
			Vector3 s = transform.localScale;
			for (Transform t = transform.parent; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
			return s;
		}
		internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; return false; }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		// The world-aligned box around the rotated collider.
		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			min = max = transform.TransformPoint(center - size * 0.5f);
			for (int i = 1; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = transform.TransformPoint(corner);
				min = Physics.Min(min, p); max = Physics.Max(max, p);
			}
			return true;
		}
	}

	// A wheel that finds the ground by a ray down; the motor's torque shows as extra turns.
	public sealed class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque;
		public float rpm { get; private set; }
		public bool isGrounded { get; private set; }

		internal void UpdateWheel()
		{
			Vector3 down = transform.TransformDirection(Vector3.down);
			isGrounded = Physics.Raycast(transform.position, down, out RaycastHit hit, radius + suspensionDistance, transform.root);
			Rigidbody body = attachedRigidbody;
			float roll = isGrounded && body ? Vector3.Dot(body.GetPointVelocity(hit.point), transform.forward) / (2 * Mathf.PI * radius) * 60 : 0;
			rpm = roll + motorTorque;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
	}

	public sealed class Collision
	{
		public Collider collider { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		internal static void Reset() { ignored.Clear(); touching.Clear(); }

		internal static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		internal static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
			else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Host.objects)
				if (go.selfActive && go.inScene)
					foreach (Component c in go.components)
						if (c is Collider col && col.enabled && !c.destroyed) list.Add(col);
			return list;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity)
		{
			return Raycast(origin, direction, out hit, distance, null);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit)
		{
			return Raycast(start, end - start, out hit, (end - start).magnitude, null);
		}

		// The nearest box the ray enters (a box holding the origin is not hit); triggers and wheels are passed through.
		internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, Transform skipRoot)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (Collider c in Colliders())
			{
				// Triggers are never hit here, whereas Unity's raycasts hit triggers by default.
				if (c.isTrigger || c is WheelCollider || !c.Bounds(out Vector3 min, out Vector3 max)) continue;
				if (skipRoot != null && c.transform.root == skipRoot) continue;
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f) { if (origin[i] < min[i] || origin[i] > max[i]) { tmin = float.PositiveInfinity; break; } continue; }
					float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > tmin) { tmin = t1; axis = i; }
					tmax = Math.Min(tmax, t2);
				}
				if (tmin > 0 && tmin <= tmax && tmin <= best)
				{
					best = tmin;
					Vector3 normal = Vector3.zero;
					normal[axis] = d[axis] > 0 ? -1 : 1;
					hit = new RaycastHit { point = origin + d * tmin, normal = normal, distance = tmin, collider = c };
				}
			}
			return hit.collider != null;
		}

		internal static void Simulate(float dt)
		{
			foreach (GameObject go in Host.objects.ToArray())
				if (go.selfActive && go.inScene && go.rigidbody) go.rigidbody.Integrate(dt);
			List<Collider> all = Colliders();
			foreach (Collider c in all) if (c is WheelCollider w) w.UpdateWheel();
			all.RemoveAll(c => c is WheelCollider);
			int n = all.Count;
			Vector3[] min = new Vector3[n], max = new Vector3[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++) { all[i].Bounds(out min[i], out max[i]); bodies[i] = all[i].attachedRigidbody; }
			Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					// A kinematic body against a static collider or another kinematic body still
					// gets OnCollision messages here. Unity sends collision messages only when at
					// least one side is a non-kinematic rigidbody.
					if ((ra == null && rb == null) || ra == rb || ignored.Contains((a, b))) continue;
					if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y || min[i].z > max[j].z || min[j].z > max[i].z) continue;
					var key = (a, b);
					bool trigger = touching.TryGetValue(key, out bool was) ? was : a.isTrigger || b.isTrigger;
					now[key] = trigger;
					string phase = touching.ContainsKey(key) ? "Stay" : "Enter";
					// Two moving bodies are never pushed apart: they overlap and only exchange
					// messages, while Unity's solver separates them.
					if (!a.isTrigger && !b.isTrigger && Moves(ra) != Moves(rb))
					{
						if (Moves(ra)) Push(bodies, min, max, i, j, dt);
						else Push(bodies, min, max, j, i, dt);
					}
					Contact(a, b, trigger, phase);
				}
			foreach (KeyValuePair<(Collider, Collider), bool> old in touching)
				if (!now.ContainsKey(old.Key) && old.Key.Item1 && old.Key.Item2)
					Contact(old.Key.Item1, old.Key.Item2, old.Value, "Exit");
			touching = now;
		}

		static bool Moves(Rigidbody body) { return body && !body.isKinematic; }

		// Moves the body's collider i out of the fixed collider j by the least overlap, drops the velocity that goes into j
		// and, resting on top of j, slows its spin and its speed along j; the body's other boxes move with it.
		static void Push(Rigidbody[] bodies, Vector3[] min, Vector3[] max, int i, int j, float dt)
		{
			Rigidbody body = bodies[i];
			int axis = 0;
			float least = float.PositiveInfinity, side = 1;
			for (int k = 0; k < 3; k++)
			{
				float overlap = Math.Min(max[i][k], max[j][k]) - Math.Max(min[i][k], min[j][k]);
				if (overlap < least) { least = overlap; axis = k; side = min[i][k] + max[i][k] < min[j][k] + max[j][k] ? -1 : 1; }
			}
			Vector3 normal = Vector3.zero;
			normal[axis] = side;
			body.transform.position += normal * least;
			for (int m = 0; m < bodies.Length; m++)
				if (bodies[m] == body) { min[m] += normal * least; max[m] += normal * least; }
			float into = Vector3.Dot(body.velocity, normal);
			if (into < 0) body.velocity -= normal * into;
			if (normal.y > 0)
			{
				float slow = Mathf.Clamp01(1 - 5 * dt);
				body.angularVelocity *= slow;
				body.velocity = new Vector3(body.velocity.x * slow, body.velocity.y, body.velocity.z * slow);
			}
		}

		// Tells the scripts on both sides: each collider's object and its rigidbody's.
		static void Contact(Collider a, Collider b, bool trigger, string phase)
		{
			Tell(a, b, trigger, phase);
			Tell(b, a, trigger, phase);
		}
		static void Tell(Collider self, Collider other, bool trigger, string phase)
		{
			// OnTriggerStay is never sent, while Unity sends it on every physics step that the
			// trigger keeps overlapping.
			if (trigger && phase == "Stay") return;
			object arg = trigger ? other : (object)new Collision
			{
				collider = other,
				relativeVelocity = (other.attachedRigidbody ? other.attachedRigidbody.velocity : Vector3.zero) - (self.attachedRigidbody ? self.attachedRigidbody.velocity : Vector3.zero)
			};
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			self.gameObject.SendMessage(message, arg);
			Rigidbody body = self.attachedRigidbody;
			if (body && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg);
		}
	}
}
