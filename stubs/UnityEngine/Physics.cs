// Stand-in for the Unity engine: colliders as axis-aligned boxes, rays and sphere overlaps.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		public Rigidbody attachedRigidbody
		{
			get
			{
				Rigidbody body = null;
				for (Transform t = transform; body == null && t != null; t = t.parent)
					body = t.GetComponent<Rigidbody>();
				return body;
			}
		}
	}

	/// <summary>
	/// An axis-aligned box of size around the transform's position plus center; rotation and scale
	/// are not applied.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + center + size * 0.5f; } }
	}

	/// <summary>
	/// Holds flags only; Unity's Rigidbody is moved by the physics engine, gravity included, which
	/// nothing here does.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool freezeRotation;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		static IEnumerable<BoxCollider> Boxes()
		{
			return System.Array.FindAll(Object.FindObjectsOfType<BoxCollider>(), b => b.enabled);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		/// <summary>
		/// The nearest box within maxDistance; a box that the ray starts inside is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			Vector3 d = direction.normalized;
			// Every enabled box is tested whatever its layer, while Unity's Raycast without a mask
			// skips the Ignore Raycast layer.
			foreach (BoxCollider b in Boxes())
			{
				Vector3 lo = b.min, hi = b.max;
				float near = 0f, far = float.MaxValue;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					inside &= origin[i] > lo[i] && origin[i] < hi[i];
					if (d[i] == 0f)
					{
						if (origin[i] < lo[i] || origin[i] > hi[i]) far = -1f;
						continue;
					}
					float t1 = (lo[i] - origin[i]) / d[i], t2 = (hi[i] - origin[i]) / d[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (inside || near > far || near > hitInfo.distance) continue;
				hitInfo = new RaycastHit { point = origin + d * near, collider = b, distance = near };
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (BoxCollider b in Boxes())
			{
				Vector3 lo = b.min, hi = b.max;
				Vector3 nearest = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
				if ((layerMask & (1 << b.gameObject.layer)) != 0 && (nearest - position).sqrMagnitude <= radius * radius) found.Add(b);
			}
			return found.ToArray();
		}
	}
}
