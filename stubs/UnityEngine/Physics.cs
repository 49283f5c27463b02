// Stand-in for Unity's physics, simply: every collider is a sphere around its object; rays hit the nearest
// enabled collider; a trigger that comes to overlap another collider sends OnTriggerEnter once, and two
// colliders of which one has a Rigidbody send OnCollisionEnter once. Nothing falls or bounces.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Treats every collider as a sphere. Step tests each pair of live colliders on different
	/// roots, remembers which pairs overlap, and messages only the pairs that newly overlap.
	/// Raycast returns the nearest sphere the ray meets.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
		public Vector3 center;

		internal Vector3 WorldCenter { get { return transform.position + center; } }
		internal bool Live { get { return enabled && !destroyed && gameObject != null && !gameObject.asset && gameObject.activeInHierarchy; } }

		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody is Rigidbody r) return r;
				return null;
			}
		}
	}

	public class CapsuleCollider : Collider { }
	public class SphereCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static List<Collider> colliders = new List<Collider>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			colliders = new List<Collider>();
			touching = new HashSet<(Collider, Collider)>();
		}

		internal static void Add(Collider c) { colliders.Add(c); }

		internal static void Step()
		{
			colliders.RemoveAll(c => c.destroyed);
			List<Collider> live = colliders.FindAll(c => c.Live);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if (a.gameObject.transform.root == b.gameObject.transform.root) continue;
					if (Vector3.Distance(a.WorldCenter, b.WorldCenter) > a.radius + b.radius) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) entered.Add((a, b));
				}
			touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				if (a.isTrigger || b.isTrigger)
				{
					Message(a, "OnTriggerEnter", b);
					Message(b, "OnTriggerEnter", a);
				}
				else if (a.Body != null || b.Body != null)
				{
					Message(a, "OnCollisionEnter", new Collision { collider = b });
					Message(b, "OnCollisionEnter", new Collision { collider = a });
				}
			}
		}

		static void Message(Collider c, string message, object other)
		{
			if (!c.Live) return;
			foreach (Component mb in c.gameObject.components.ToArray())
				if (mb is MonoBehaviour m && m.isActiveAndEnabled) Engine.Send(m, message, other);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.MaxValue); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in colliders.ToArray())
			{
				if (!c.Live) continue;
				Vector3 oc = c.WorldCenter - origin;
				float along = Vector3.Dot(oc, d);
				float miss = oc.sqrMagnitude - along * along;
				if (miss > c.radius * c.radius) continue;
				float t = along - (float)System.Math.Sqrt(c.radius * c.radius - miss);
				// A ray that starts inside a sphere hits it at the closest approach along the ray,
				// unlike Unity, whose raycasts skip colliders that contain their origin.
				if (t < 0f) t = along;
				if (t < 0f || t > best) continue;
				best = t;
				hit = new RaycastHit { collider = c, point = origin + d * t };
			}
			return hit.collider != null;
		}
	}
}
