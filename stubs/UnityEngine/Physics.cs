// Stand-in for the Unity engine: physics (colliders, rigidbodies, raycasts, triggers, layers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Impulse = 1 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		// World bounds.
		public Bounds bounds { get { return Bounds.Around(WorldPoints()); } }
		internal virtual IEnumerable<Vector3> WorldPoints() { yield break; }
		// Nearest hit of the ray within pmax, or false.
		internal virtual bool Cast(Ray pray, float pmax, out float pdistance) { pdistance = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override IEnumerable<Vector3> WorldPoints()
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			for (int i = 0; i < 8; i++)
				yield return m.MultiplyPoint3x4(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
		}

		internal override bool Cast(Ray pray, float pmax, out float pdistance)
		{
			// Slab test in the box's local space; a ray starting inside does not hit (Unity's rule).
			Matrix4x4 m = transform.localToWorldMatrix, inv = m.inverse;
			Vector3 o = inv.MultiplyPoint3x4(pray.origin), d = inv.MultiplyVector(pray.direction);
			float tin = float.NegativeInfinity, tout = float.PositiveInfinity;
			pdistance = 0;
			for (int i = 0; i < 3; i++)
			{
				float lo = center[i] - size[i] * 0.5f, hi = center[i] + size[i] * 0.5f;
				if (Mathf.Abs(d[i]) < 1E-12f) { if (o[i] < lo || o[i] > hi) return false; continue; }
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tin = Mathf.Max(tin, t1);
				tout = Mathf.Min(tout, t2);
			}
			if (tin > tout || tin < 0f) return false;
			Vector3 point = m.MultiplyPoint3x4(o + d * tin);
			pdistance = Vector3.Distance(pray.origin, point);
			return pdistance <= pmax;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		Vector3 WorldCenter(out float pradius)
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			pradius = radius * Mathf.Max(m.MultiplyVector(Vector3.right).magnitude, Mathf.Max(m.MultiplyVector(Vector3.up).magnitude, m.MultiplyVector(Vector3.forward).magnitude));
			return m.MultiplyPoint3x4(center);
		}

		internal override IEnumerable<Vector3> WorldPoints()
		{
			Vector3 c = WorldCenter(out float r);
			return new[] { c - Vector3.one * r, c + Vector3.one * r };
		}

		internal override bool Cast(Ray pray, float pmax, out float pdistance)
		{
			Vector3 c = WorldCenter(out float r), oc = pray.origin - c;
			float b = Vector3.Dot(oc, pray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
			pdistance = -b - Mathf.Sqrt(Mathf.Max(disc, 0f));
			return q > 0f && disc >= 0f && pdistance >= 0f && pdistance <= pmax;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;

		internal override IEnumerable<Vector3> WorldPoints()
		{
			if (sharedMesh == null) return new Vector3[0];
			Matrix4x4 m = transform.localToWorldMatrix;
			return sharedMesh.mvertices.Select(v => m.MultiplyPoint3x4(v));
		}

		internal override bool Cast(Ray pray, float pmax, out float pdistance)
		{
			// Every triangle in world space, both faces (Moeller-Trumbore); the nearest counts.
			pdistance = pmax;
			if (sharedMesh == null) return false;
			Vector3[] w = WorldPoints().ToArray();
			int[] tris = sharedMesh.mtriangles;
			bool hit = false;
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				Vector3 a = w[tris[i]], e1 = w[tris[i + 1]] - a, e2 = w[tris[i + 2]] - a;
				Vector3 p = Vector3.Cross(pray.direction, e2);
				float det = Vector3.Dot(e1, p);
				if (Mathf.Abs(det) < 1E-12f) continue;
				Vector3 s = pray.origin - a, q = Vector3.Cross(s, e1);
				float u = Vector3.Dot(s, p) / det, v = Vector3.Dot(pray.direction, q) / det, t = Vector3.Dot(e2, q) / det;
				if (u < 0f || v < 0f || u + v > 1f || t < 0f || t > pdistance) continue;
				pdistance = t;
				hit = true;
			}
			return hit;
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		// Impulse, the only mode there is here.
		public void AddForce(Vector3 pforce, ForceMode pmode) { velocity += pforce / mass; }

		internal void Integrate(float pdeltaTime)
		{
			if (!isKinematic)
			{
				velocity += (useGravity ? Physics.gravity : Vector3.zero) * pdeltaTime;
				transform.position += velocity * pdeltaTime;
			}
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform
		{
			get
			{
				if (collider == null) return null;
				Rigidbody r = rigidbody;
				return r != null ? r.transform : collider.transform;
			}
		}
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "Bowl", 8 } };
		public static int NameToLayer(string playerName) { return playerName != null && layers.TryGetValue(playerName, out int l) ? l : -1; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		// Trigger pairs overlapping after the last step.
		static HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c != null && c.enabled).ToList();
		}

		public static RaycastHit[] RaycastAll(Ray pray, float pdistance = Mathf.Infinity)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				if (c.gameObject.layer == 2 || !c.Cast(pray, pdistance, out float d)) continue;
				hits.Add(new RaycastHit { point = pray.GetPoint(d), collider = c });
			}
			return hits.ToArray();
		}

		public static RaycastHit[] RaycastAll(Vector3 porigin, Vector3 pdirection, float pdistance = Mathf.Infinity)
		{
			return RaycastAll(new Ray(porigin, pdirection), pdistance);
		}

		// One physics step: rigidbody integration, then trigger enter/exit messages.
		public static void Step(float pdeltaTime)
		{
			foreach (Rigidbody r in Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().ToList())
				if (r != null) r.Integrate(pdeltaTime);

			List<Collider> cs = Colliders();
			Bounds[] bs = cs.Select(c => c.bounds).ToArray();
			Rigidbody[] rbs = cs.Select(c => c.attachedRigidbody).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if (((cs[i].isTrigger && rbs[j] != null) || (cs[j].isTrigger && rbs[i] != null)) && bs[i].Intersects(bs[j]))
						now.Add((cs[i], cs[j]));

			// Pairs whose collider is gone (destroyed, disabled, inactive) are dropped without a message.
			pairs.RemoveWhere(p => !cs.Contains(p.Item1) || !cs.Contains(p.Item2));
			List<(Collider, Collider)> entered = now.Where(p => !pairs.Contains(p) && !pairs.Contains((p.Item2, p.Item1))).ToList();
			List<(Collider, Collider)> exited = pairs.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))).ToList();
			pairs = now;
			foreach ((Collider, Collider) p in exited) Send("OnTriggerExit", p);
			foreach ((Collider, Collider) p in entered) Send("OnTriggerEnter", p);
		}

		static void Send(string pmessage, (Collider a, Collider b) ppair)
		{
			if (ppair.a == null || ppair.b == null) return;
			ppair.a.gameObject.SendMessage(pmessage, ppair.b, SendMessageOptions.DontRequireReceiver);
			ppair.b.gameObject.SendMessage(pmessage, ppair.a, SendMessageOptions.DontRequireReceiver);
		}
	}
}
