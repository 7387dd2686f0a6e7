// Stand-in for the game engine's physics: plain rigid bodies integrated each fixed step, box and
// sphere colliders as world-aligned boxes, ray and capsule casts, and trigger and collision
// messages on overlap begin and end. There is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Physics.Simulate integrates every Rigidbody, then box-tests each enabled collider under a
	/// body against all others. It compares the overlapping pairs with the previous step's set and
	/// sends enter and exit messages to both colliders, and to a body's object when it differs.
	/// Raycast and CheckCapsule share the Slab ray-box test over enabled, non-trigger colliders in
	/// the layer mask. Forces collect between steps and each integration clears them. Reset
	/// restores gravity and forgets ignored and touching pairs.
	/// </summary>
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Vector2 textureCoord2;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Vector3 center;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t._parent) { var r = t.gameObject.rigidbody; if (r) return r; } return null; }
		}
		internal virtual Vector3 HalfSize { get { return Vector3.zero; } }
		/// <summary>The world box: position and scale, rotation ignored.</summary>
		public void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), s = HalfSize, l = transform.lossyScale;
			Vector3 h = new Vector3(Math.Abs(s.x * l.x), Math.Abs(s.y * l.y), Math.Abs(s.z * l.z));
			min = c - h; max = c + h;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 HalfSize { get { return size / 2; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 HalfSize { get { return new Vector3(radius, radius, radius); } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public Vector3 velocity, angularVelocity, centerOfMass;
		bool sleeping;
		Vector3 force, torque;

		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: force += f; break;
				case ForceMode.Acceleration: force += f * mass; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				case ForceMode.VelocityChange: velocity += f; break;
			}
		}
		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		public void AddTorque(Vector3 t, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: torque += t; break;
				case ForceMode.Acceleration: torque += t * mass; break;
				// The angular impulse is divided by mass here, unlike Unity, which applies it
				// through the body's inertia tensor.
				case ForceMode.Impulse: angularVelocity += t / mass; break;
				case ForceMode.VelocityChange: angularVelocity += t; break;
			}
		}
		public void AddRelativeTorque(Vector3 t) { AddTorque(transform.TransformDirection(t)); }
		public void AddRelativeTorque(Vector3 t, ForceMode mode) { AddTorque(transform.TransformDirection(t), mode); }
		public void AddForceAtPosition(Vector3 f, Vector3 p) { AddForceAtPosition(f, p, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 f, Vector3 p, ForceMode mode)
		{
			AddForce(f, mode);
			AddTorque(Vector3.Cross(p - worldCenterOfMass, f), mode);
		}
		public Vector3 GetPointVelocity(Vector3 p) { return velocity + Vector3.Cross(angularVelocity, p - worldCenterOfMass); }
		public void Sleep() { sleeping = true; velocity = angularVelocity = force = torque = Vector3.zero; }
		public bool IsSleeping() { return sleeping; }
		public void WakeUp() { sleeping = false; }

		internal void Integrate(float dt)
		{
			if (sleeping || isKinematic) { force = torque = Vector3.zero; return; }
			velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			// Angular acceleration is torque over mass in this stub, unlike Unity, which divides
			// torque by the body's inertia tensor, so shape and size do not change how fast a body
			// spins up here.
			angularVelocity += torque / mass * dt;
			angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
			force = torque = Vector3.zero;
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); ignored.Clear(); touching.Clear(); }

		public static void IgnoreCollision(Collider a, Collider b)
		{
			if (a == null || b == null) throw new NullReferenceException("IgnoreCollision needs two colliders");
			ignored.Add((a, b)); ignored.Add((b, a));
		}

		static IEnumerable<Collider> Colliders()
		{
			return Object.FindObjectsOfType<Collider>().Where(c => c.enabled);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (var c in Colliders())
			{
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Bounds(out Vector3 min, out Vector3 max);
				// An origin inside a box gives t = 0, so the ray reports the collider it starts in
				// at distance 0, unlike Unity, whose Raycast does not hit colliders that contain
				// the origin.
				if (Slab(origin, d, min, max, out float t) && t <= distance && t < hit.distance)
					hit = new RaycastHit { distance = t, point = origin + d * t, collider = c };
			}
			return hit.collider != null;
		}

		/// <summary>Whether a capsule from start to end with this radius touches any non-trigger collider in the mask.</summary>
		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask)
		{
			Vector3 d = end - start, r = new Vector3(radius, radius, radius);
			float len = d.magnitude;
			foreach (var c in Colliders())
			{
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Bounds(out Vector3 min, out Vector3 max);
				min -= r; max += r;
				if (Inside(start, min, max) || (len > 1e-6f && Slab(start, d / len, min, max, out float t) && t <= len)) return true;
			}
			return false;
		}

		static bool Inside(Vector3 p, Vector3 min, Vector3 max)
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}
		/// <summary>Where a ray first meets a box, if it does.</summary>
		static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tHit)
		{
			float tmin = 0, tmax = float.MaxValue;
			tHit = 0;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f) { if (os[i] < mins[i] || os[i] > maxs[i]) return false; continue; }
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				if (t1 > t2) { float k = t1; t1 = t2; t2 = k; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			tHit = tmin;
			return true;
		}

		/// <summary>One fixed step: integrate every body, then send enter and exit messages for overlaps.</summary>
		internal static void Simulate(float dt)
		{
			var bodies = Object.FindObjectsOfType<Rigidbody>();
			foreach (var b in bodies) b.Integrate(dt);
			var all = Colliders().ToList();
			var moving = all.Where(c => c.attachedRigidbody).ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var a in moving)
			{
				a.Bounds(out Vector3 amin, out Vector3 amax);
				foreach (var b in all)
				{
					if (a == b || ignored.Contains((a, b)) || (b.attachedRigidbody && b.attachedRigidbody == a.attachedRigidbody)) continue;
					if (moving.Contains(b) && now.Contains((b, a))) continue;
					b.Bounds(out Vector3 bmin, out Vector3 bmax);
					if (amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z) now.Add((a, b));
				}
			}
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Message(p, true);
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Message(p, false);
			touching.Clear();
			touching.UnionWith(now);
		}
		static void Message((Collider a, Collider b) p, bool enter)
		{
			bool trigger = p.a.isTrigger || p.b.isTrigger;
			Tell(p.a, p.b, trigger, enter);
			Tell(p.b, p.a, trigger, enter);
		}
		static void Tell(Collider self, Collider other, bool trigger, bool enter)
		{
			if (!self || !other) return;
			object arg = trigger ? (object)other : new Collision { collider = other };
			string msg = trigger ? (enter ? "OnTriggerEnter" : "OnTriggerExit") : (enter ? "OnCollisionEnter" : "OnCollisionExit");
			Engine.Send(self.gameObject, msg, arg);
			var body = self.attachedRigidbody;
			if (body && body.gameObject != self.gameObject) Engine.Send(body.gameObject, msg, arg);
		}
	}
}
