// A stand-in for Unity's engine: plain raycasts, sphere trigger overlaps and MovePosition collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool isTrigger;
		internal abstract bool Intersect(Vector3 origin, Vector3 dir, out float distance);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override bool Intersect(Vector3 origin, Vector3 dir, out float distance) => RaySphere(origin, dir, transform.position, radius, out distance);

		internal static bool RaySphere(Vector3 origin, Vector3 dir, Vector3 center, float radius, out float distance)
		{
			Vector3 oc = origin - center;
			float b = Vector3.Dot(oc, dir), c = Vector3.Dot(oc, oc) - radius * radius, disc = b * b - c;
			// An origin inside the sphere counts as a hit at distance 0, while Unity's raycasts do
			// not report a collider that the ray starts inside.
			distance = c <= 0 ? 0 : -b - MathF.Sqrt(Math.Max(disc, 0));
			return disc >= 0 && distance >= 0;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		/// <summary>
		/// Back faces give hits too, unlike Unity's default raycasts, which skip mesh back faces.
		/// </summary>
		internal override bool Intersect(Vector3 origin, Vector3 dir, out float distance)
		{
			distance = float.MaxValue;
			if (sharedMesh == null) return false;
			float bound = sharedMesh.vertices.Max(v => v.magnitude) * transform.localScale.x;
			if (!SphereCollider.RaySphere(origin, dir, transform.position, bound, out _)) return false;
			Vector3[] w = sharedMesh.vertices.Select(transform.TransformPoint).ToArray();
			int[] tri = sharedMesh.triangles;
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				// Moller-Trumbore, both faces.
				Vector3 a = w[tri[i]], e1 = w[tri[i + 1]] - a, e2 = w[tri[i + 2]] - a, p = Vector3.Cross(dir, e2);
				float det = Vector3.Dot(e1, p);
				if (MathF.Abs(det) < 1e-8f) continue;
				Vector3 s = origin - a, q = Vector3.Cross(s, e1);
				float u = Vector3.Dot(s, p) / det, v = Vector3.Dot(dir, q) / det, t = Vector3.Dot(e2, q) / det;
				if (u >= -1e-4f && v >= -1e-4f && u + v <= 1 + 1e-4f && t >= 0 && t < distance) distance = t;
			}
			return distance < float.MaxValue;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public class Rigidbody : Component
	{
		public void MovePosition(Vector3 position)
		{
			Vector3 from = transform.position, move = position - from;
			HashSet<GameObject> own = new HashSet<GameObject>(Engine.Tree(transform));
			if (move.magnitude > 0 && Physics.Cast(from, move.normalized, out RaycastHit hit, move.magnitude, ~0, c => !c.isTrigger && !own.Contains(c.gameObject)))
			{
				Collision collision = new Collision { gameObject = hit.collider.gameObject, collider = hit.collider, contacts = new[] { new ContactPoint { point = hit.point } } };
				gameObject.Broadcast("OnCollisionEnter", collision);
			}
			transform.position = position;
		}
	}

	public static class Physics
	{
		internal static readonly HashSet<(SphereCollider, SphereCollider)> s_Overlaps = new HashSet<(SphereCollider, SphereCollider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
			Cast(origin, direction.normalized, out hitInfo, maxDistance, layerMask, c => true);

		internal static bool Cast(Vector3 origin, Vector3 dir, out RaycastHit hitInfo, float maxDistance, int layerMask, Func<Collider, bool> accept)
		{
			hitInfo = default;
			float best = maxDistance;
			foreach (GameObject g in Engine.Objects)
			{
				if ((layerMask & (1 << g.layer)) == 0 || !g.activeInHierarchy) continue;
				foreach (Collider c in g.m_Components.OfType<Collider>())
					if (accept(c) && c.Intersect(origin, dir, out float d) && d <= best)
					{
						best = d;
						hitInfo = new RaycastHit { point = origin + dir * d, collider = c };
					}
			}
			return hitInfo.collider != null;
		}

		// A trigger sphere that starts to overlap another sphere sends OnTriggerEnter to both objects, once.
		internal static void UpdateTriggers()
		{
			List<SphereCollider> spheres = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<SphereCollider>()).ToList();
			HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < spheres.Count; i++)
				for (int j = i + 1; j < spheres.Count; j++)
				{
					SphereCollider a = spheres[i], b = spheres[j];
					// No Rigidbody is needed for these events, whereas Unity sends trigger
					// messages only when one of the two objects has one.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
						now.Add((a, b));
				}
			foreach ((SphereCollider a, SphereCollider b) in now.Except(s_Overlaps).ToList()) { a.gameObject.Broadcast("OnTriggerEnter", b); b.gameObject.Broadcast("OnTriggerEnter", a); }
			foreach ((SphereCollider a, SphereCollider b) in s_Overlaps.Except(now).ToList())
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) { a.gameObject.Broadcast("OnTriggerExit", b); b.gameObject.Broadcast("OnTriggerExit", a); }
			s_Overlaps.Clear();
			s_Overlaps.UnionWith(now);
		}
	}
}
