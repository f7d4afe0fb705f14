// Stand-in for the Unity engine (UnityEngine): a plain physics with sphere colliders, rigidbodies
// that fall, drag and move, rays, overlap tests and collision messages. No solver: bodies pass
// through each other. Written for this project from its callers; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Imitates Unity physics with sphere colliders only: Step moves bodies by gravity, drag and
	/// velocity, and each new overlap sends OnCollisionEnter to both objects.
	/// </summary>
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component {}

	// Centred on its object.
	public class SphereCollider : Collider {
		/// <summary>
		/// The radius ignores localScale, which scales a Unity sphere collider.
		/// </summary>
		public float radius = 0.5f;
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public float drag;
		public bool useGravity = true;
		public Vector3 velocity;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) {
			if (mode == ForceMode.Force) velocity += force / mass * Time.fixedDeltaTime;
			else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}
		/// <summary>
		/// The position is ignored, so no spin results, unlike Unity.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
		// The push falls off linearly to nothing at radius; the blast centre is lowered by upwardsModifier.
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode) {
			Vector3 away = transform.position - (position - Vector3.up * upwardsModifier);
			float distance = (transform.position - position).magnitude;
			if (distance > radius) return;
			AddForce(away.normalized * force * (1 - distance / radius), mode);
		}
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.rigidbody; } }
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) {
			return Raycast(origin, direction, out hit, Mathf.Infinity);
		}
		// The nearest sphere along the ray; one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit { distance = Mathf.Infinity };
			Vector3 dir = direction.normalized;
			foreach (SphereCollider s in Host.Live<SphereCollider>()) {
				Vector3 toCentre = s.transform.position - origin;
				if (toCentre.magnitude <= s.radius) continue;
				float along = Vector3.Dot(toCentre, dir);
				float offSquared = toCentre.magnitude * toCentre.magnitude - along * along;
				if (along < 0 || offSquared > s.radius * s.radius) continue;
				float distance = along - (float)Math.Sqrt(s.radius * s.radius - offSquared);
				if (distance > maxDistance || distance >= hit.distance) continue;
				hit.distance = distance;
				hit.point = origin + dir * distance;
				hit.normal = (hit.point - s.transform.position).normalized;
				hit.collider = s;
			}
			return hit.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			var found = new List<Collider>();
			foreach (SphereCollider s in Host.Live<SphereCollider>())
				if ((s.transform.position - position).magnitude <= radius + s.radius) found.Add(s);
			return found.ToArray();
		}

		static bool Overlap(SphereCollider a, SphereCollider b) {
			return (a.transform.position - b.transform.position).magnitude < a.radius + b.radius;
		}

		internal static void Step(float dt) {
			List<SphereCollider> colliders = Host.Live<SphereCollider>();
			foreach (Rigidbody body in Host.Live<Rigidbody>()) {
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity *= Math.Max(0, 1 - body.drag * dt);
				if (body.velocity == Vector3.zero) continue;
				body.transform.position += body.velocity * dt;
				SphereCollider own = body.GetComponent<SphereCollider>();
				if (own == null) continue;
				foreach (SphereCollider other in colliders) {
					if (other.gameObject == body.gameObject) continue;
					var pair = (own, (Collider)other);
					if (!Overlap(own, other)) { touching.Remove(pair); continue; }
					// Only OnCollisionEnter is sent; Unity also sends OnCollisionStay and
					// OnCollisionExit.
					if (touching.Contains((other, own)) || !touching.Add(pair)) continue;
					Vector3 normal = (own.transform.position - other.transform.position).normalized;
					Vector3 point = other.transform.position + normal * other.radius;
					Host.SendAll(other.gameObject, "OnCollisionEnter", new Collision { collider = own, contacts = new[] { new ContactPoint { point = point, normal = -normal } } });
					Host.SendAll(own.gameObject, "OnCollisionEnter", new Collision { collider = other, contacts = new[] { new ContactPoint { point = point, normal = normal } } });
				}
			}
		}
	}

	// A flat terrain at its object's height.
	public class Terrain : Component {
		public static Terrain activeTerrain {
			get { List<Terrain> all = Host.Live<Terrain>(); return all.Count == 0 ? null : all[0]; }
		}
		public float SampleHeight(Vector3 worldPosition) { return transform.position.y; }
	}
}
