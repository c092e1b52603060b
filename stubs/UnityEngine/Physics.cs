// Stand-in for the Unity engine, written for this project; not Unity's code.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Rays against the world boxes of the active, enabled BoxColliders (rotation ignored).
	/// Contacts are not simulated: the host sends OnCollisionEnter/OnTriggerEnter itself.
	/// </summary>
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			Vector3 dir = direction.normalized;
			float nearest = maxDistance;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled || (layerMask & 1 << box.gameObject.layer) == 0)
				{
					continue;
				}
				Bounds bounds = box.bounds;
				// Slabs: the ray enters the box at the latest of the axes' entries.
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = -1;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					float lo = bounds.center[i] - bounds.extents[i], hi = bounds.center[i] + bounds.extents[i], o = origin[i], d = dir[i];
					inside &= o >= lo && o <= hi;
					if (d == 0f)
					{
						exit = o < lo || o > hi ? float.NegativeInfinity : exit;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (Math.Min(t1, t2) > enter)
					{
						enter = Math.Min(t1, t2);
						axis = i;
					}
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				// A ray starting inside a collider does not hit it.
				if (inside || axis < 0 || enter < 0f || enter > exit || enter > nearest)
				{
					continue;
				}
				nearest = enter;
				float[] n = new float[3];
				n[axis] = dir[axis] > 0f ? -1f : 1f;
				hitInfo = new RaycastHit { point = origin + dir * enter, normal = new Vector3(n[0], n[1], n[2]), distance = enter, collider = box };
			}
			return hitInfo.collider != null;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider != null ? collider.transform : null;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The world box: centre and size scaled and moved by the transform, rotation ignored.
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale, half = Vector3.Scale(size, scale) * 0.5f;
				return new Bounds { center = transform.position + Vector3.Scale(center, scale), extents = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z)) };
			}
		}
	}

	public struct Bounds
	{
		public Vector3 center, extents;

		// Overlapping boxes; boxes that only touch do not count.
		public bool Intersects(Bounds b)
		{
			return Math.Abs(center.x - b.center.x) < extents.x + b.extents.x && Math.Abs(center.y - b.center.y) < extents.y + b.extents.y
				&& Math.Abs(center.z - b.center.z) < extents.z + b.extents.z;
		}
	}

	public class Collision
	{
		public Collision(Collider other) // stand-in only
		{
			collider = other;
		}

		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void MovePosition(Vector3 position) => transform.position = position;
	}
}
