// Stand-in for Unity's physics: box colliders in world space, Raycast and BoxCast, rigidbody motion,
// and the trigger, collision and particle collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Box box
		{
			get
			{
				Transform t = transform;
				Quaternion r = t.rotation;
				Vector3 s = t.lossyScale;
				return new Box(t.TransformPoint(center), new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward },
					new[] { Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2 });
			}
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
				return null;
			}
		}
	}

	public class BoxCollider : Collider { }

	// an oriented box: centre, unit axes, half extents along them
	internal readonly struct Box
	{
		public readonly Vector3 c;
		public readonly Vector3[] u;
		public readonly float[] e;
		public Box(Vector3 c, Vector3[] u, float[] e) { this.c = c; this.u = u; this.e = e; }

		float Radius(Vector3 axis) => e[0] * Math.Abs(Vector3.Dot(u[0], axis)) + e[1] * Math.Abs(Vector3.Dot(u[1], axis)) + e[2] * Math.Abs(Vector3.Dot(u[2], axis));

		// separating axis test
		public bool Overlaps(Box o)
		{
			var axes = new List<Vector3>(u.Concat(o.u));
			foreach (Vector3 a in u) foreach (Vector3 b in o.u) axes.Add(Vector3.Cross(a, b));
			foreach (Vector3 axis in axes)
			{
				if (axis.sqrMagnitude < 1e-8f) continue;
				Vector3 n = axis.normalized;
				if (Math.Abs(Vector3.Dot(o.c - c, n)) > Radius(n) + o.Radius(n) - 1e-5f) return false;
			}
			return true;
		}

		// distance along a unit ray to the box, or -1; a ray starting inside does not hit
		public float Ray(Vector3 origin, Vector3 dir)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float p = Vector3.Dot(c - origin, u[i]), d = Vector3.Dot(dir, u[i]);
				if (Math.Abs(d) < 1e-8f) { if (Math.Abs(p) > e[i]) return -1; continue; }
				float t1 = (p - e[i]) / d, t2 = (p + e[i]) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}

		public Box Moved(Vector3 by) => new Box(c + by, u, e);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		/// <summary>
		/// Does nothing, since bodies in this stub never sleep.
		/// </summary>
		public void WakeUp() { }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders(int layerMask) => Engine.Live().SelectMany(o => o.components.OfType<Collider>())
			.Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			Vector3 dir = direction.normalized;
			return Nearest(out hit, layerMask, maxDistance, c => c.box.Ray(origin, dir), t => origin + dir * t);
		}

		public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hit, Quaternion orientation, float maxDistance, int layerMask)
		{
			Vector3 dir = direction.normalized;
			var cast = new Box(center, new[] { orientation * Vector3.right, orientation * Vector3.up, orientation * Vector3.forward }, new[] { halfExtents.x, halfExtents.y, halfExtents.z });
			float step = Math.Max(0.01f, Math.Min(halfExtents.x, Math.Min(halfExtents.y, halfExtents.z)));
			float Sweep(Collider c)
			{
				Box target = c.box;
				if (cast.Overlaps(target)) return -1;
				for (float t = step; t < maxDistance + step; t += step)
				{
					if (!cast.Moved(dir * Math.Min(t, maxDistance)).Overlaps(target)) continue;
					float lo = t - step, hi = Math.Min(t, maxDistance);
					for (int i = 0; i < 20; i++)
					{
						float mid = (lo + hi) / 2;
						if (cast.Moved(dir * mid).Overlaps(target)) hi = mid; else lo = mid;
					}
					return hi;
				}
				return -1;
			}
			return Nearest(out hit, layerMask, maxDistance, Sweep, t => center + dir * t);
		}

		static bool Nearest(out RaycastHit hit, int layerMask, float maxDistance, Func<Collider, float> distance, Func<float, Vector3> point)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Colliders(layerMask))
			{
				float t = distance(c);
				if (t >= 0 && t <= maxDistance && t < hit.distance) hit = new RaycastHit { collider = c, distance = t, point = point(t) };
			}
			return hit.collider != null;
		}

		// one physics step: rigidbodies move, overlaps that begin send their messages, emitting particles collide
		internal static void Simulate()
		{
			// Bodies move by velocity and gravity only and pass through each other, while Unity's
			// solver pushes colliding bodies apart.
			foreach (Rigidbody rb in Engine.Live().Select(o => o.GetComponent<Rigidbody>()).Where(r => r && !r.isKinematic).ToList())
			{
				Vector3 v = rb.velocity;
				if (rb.useGravity) v.y -= 9.81f * Time.fixedDeltaTime;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
				rb.velocity = v;
				rb.transform.position += v * Time.fixedDeltaTime;
			}

			List<Collider> all = Colliders(~0);
			Dictionary<Collider, Box> boxes = all.ToDictionary(c => c, c => c.box);
			Dictionary<Collider, Rigidbody> bodies = all.ToDictionary(c => c, c => c.attachedRigidbody);
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all.Where(c => bodies[c]).ToList())
				foreach (Collider b in all)
				{
					if (a == b || bodies[a] == bodies[b] || now.Contains((b, a)) || !boxes[a].Overlaps(boxes[b])) continue;
					now.Add((a, b));
					if (contacts.Contains((a, b)) || contacts.Contains((b, a))) continue;
					// Only Enter messages are sent; nothing here sends the Stay or Exit messages
					// that Unity also sends.
					if (a.isTrigger || b.isTrigger)
					{
						Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
						Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			contacts = now;

			foreach (ParticleSystem ps in Engine.Live().Select(o => o.GetComponent<ParticleSystem>()).Where(p => p && p.emission.enabled).ToList())
			{
				Collider own = ps.GetComponent<Collider>();
				if (!own || !own.enabled) continue;
				Box ownBox = own.box;
				// OnParticleCollision goes to each object whose enabled collider overlaps a
				// Collider on the emitting object, not to objects hit by single particles as in
				// Unity.
				foreach (Collider c in all.Where(c => c != own && c.enabled && ownBox.Overlaps(boxes[c])).ToList())
					Engine.SendAll(c.gameObject, "OnParticleCollision", ps.gameObject);
			}
		}
	}
}
