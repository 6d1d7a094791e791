// Stands in for UnityEngine's physics types; nothing is simulated, the host sends collision and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public struct Ray
	{
		public Vector3 origin;

		public Ray(Vector3 origin) { this.origin = origin; }
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		// Rays run along +z, as the camera's do.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = ~4)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			foreach(Collider c in Colliders(layerMask)) {
				Bounds b = c.bounds;
				Vector3 min = b.min, max = b.max, o = ray.origin;
				if(o.x < min.x || o.x > max.x || o.y < min.y || o.y > max.y || max.z < o.z) continue;
				// An origin inside a box gives distance 0 and a hit, unlike Unity, whose raycasts
				// do not detect colliders that contain their origin.
				float d = Math.Max(0, min.z - o.z);
				if(d > nearest || hitInfo.collider != null && d == nearest) continue;
				nearest = d;
				hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}

		// As Unity 4 does, tests the colliders' bounds.
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> result = new List<Collider>();
			foreach(Collider c in Colliders(-1)) {
				Vector3 min = c.bounds.min, max = c.bounds.max;
				Vector3 p = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
				if((p - position).sqrMagnitude <= radius * radius) result.Add(c);
			}
			return result.ToArray();
		}

		/// <summary>
		/// These do nothing here, as nothing is simulated; in Unity they stop collisions between
		/// the layers or colliders.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }

		private static IEnumerable<Collider> Colliders(int layerMask)
		{
			foreach(GameObject go in Engine.Objects) {
				if(!go.ActiveInHierarchy || (layerMask & 1 << go.layer) == 0) continue;
				foreach(Collider c in go.GetComponents<Collider>()) {
					if(c.enabled) yield return c;
				}
			}
		}
	}

	public enum ForceMode { Force = 0, Impulse = 1 }

	[Flags]
	public enum RigidbodyConstraints { FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public bool useGravity = true;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		public float sleepVelocity = 0.14f;
		public float sleepAngularVelocity = 0.14f;

		private bool mSleeping;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if(isKinematic) return;
			if(mode == ForceMode.Force) force *= Time.fixedDeltaTime;
			if(mode == ForceMode.Force || mode == ForceMode.Impulse) force /= mass;
			// Velocity changes at once, whereas Unity applies added forces during the next physics
			// step.
			velocity += force;
			if((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			mSleeping = false;
		}

		public void AddForce(float x, float y, float z)
		{
			AddForce(new Vector3(x, y, z));
		}

		// Away from the centre (lowered by upwardsModifier), falling off linearly to nothing at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 position = transform.position;
			float distance = Vector3.Distance(position, explosionPosition);
			if(explosionRadius > 0 && distance > explosionRadius) return;
			float strength = explosionRadius > 0 ? explosionForce * (1 - distance / explosionRadius) : explosionForce;
			AddForce((position - (explosionPosition - Vector3.up * upwardsModifier)).normalized * strength, mode);
		}

		public void Sleep()
		{
			velocity = Vector3.zero;
			mSleeping = true;
		}

		public void WakeUp() { mSleeping = false; }

		public bool IsSleeping() { return mSleeping; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
		public PhysicMaterial material;

		internal Vector3 mCenter;
		internal Vector3 mSize = Vector3.one;

		// The box of center and size, scaled by the transform's localScale.
		public Bounds bounds
		{
			// Ignores rotation and the parents' scale, which Unity's world-space bounds take into
			// account.
			get { return new Bounds(transform.position + Vector3.Scale(mCenter, transform.localScale), Vector3.Scale(mSize, transform.localScale)); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get { return mCenter; } set { mCenter = value; } }
		public Vector3 size { get { return mSize; } set { mSize = value; } }
	}

	// What OnCollisionEnter/Stay/Exit receive; the host makes it.
	public class Collision
	{
		// Host: a collision with the given collider.
		public Collision(Collider collider) { this.collider = collider; }

		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public class SpringJoint : Joint
	{
	}
}
