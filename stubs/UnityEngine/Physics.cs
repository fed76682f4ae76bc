// Stand-in for Unity's physics and camera (UnityEngine): rigidbodies, sphere colliders with their
// trigger messages, raycasts, and the camera's projection onto the screen.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic;

		/// <summary>A force acts over this frame's step; an impulse changes the velocity at once.</summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
		}
	}

	public class Collider : Component
	{
		static int count;
		internal readonly int id = ++count;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<KeyValuePair<SphereCollider, SphereCollider>> touching = new HashSet<KeyValuePair<SphereCollider, SphereCollider>>();

		/// <summary>The nearest collider that the ray enters within the distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (SphereCollider c in Engine.Active<SphereCollider>())
			{
				Vector3 m = origin - c.transform.position;
				float b = Vector3.Dot(m, d), outside = m.sqrMagnitude - c.radius * c.radius, disc = b * b - outside;
				if (outside <= 0 || b > 0 || disc < 0) continue;
				float t = -b - Mathf.Sqrt(disc);
				if (t <= distance && (hit.transform == null || t < hit.distance)) hit = new RaycastHit { transform = c.transform, distance = t };
			}
			return hit.transform != null;
		}

		/// <summary>Moves the rigidbodies, then sends OnTriggerEnter, Stay and Exit to both objects of
		/// each overlapping pair of sphere colliders where one is a trigger.</summary>
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody body in Engine.Active<Rigidbody>())
			{
				if (body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
			}
			// Sweep along z: pairs overlap in z before they can overlap at all.
			List<SphereCollider> colliders = Engine.Active<SphereCollider>().OrderBy(c => c.transform.position.z - c.radius).ToList();
			HashSet<KeyValuePair<SphereCollider, SphereCollider>> now = new HashSet<KeyValuePair<SphereCollider, SphereCollider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				SphereCollider a = colliders[i];
				Vector3 pa = a.transform.position;
				for (int j = i + 1; j < colliders.Count && colliders[j].transform.position.z - colliders[j].radius <= pa.z + a.radius; j++)
				{
					SphereCollider b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && Vector3.Distance(pa, b.transform.position) < a.radius + b.radius)
						now.Add(a.id < b.id ? new KeyValuePair<SphereCollider, SphereCollider>(a, b) : new KeyValuePair<SphereCollider, SphereCollider>(b, a));
				}
			}
			HashSet<KeyValuePair<SphereCollider, SphereCollider>> before = touching;
			touching = now;
			foreach (KeyValuePair<SphereCollider, SphereCollider> pair in now)
				Notify(pair, before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (KeyValuePair<SphereCollider, SphereCollider> pair in before)
				if (!now.Contains(pair) && !pair.Key.destroyed && !pair.Value.destroyed && pair.Key.gameObject.activeInHierarchy && pair.Value.gameObject.activeInHierarchy)
					Notify(pair, "OnTriggerExit");
		}

		static void Notify(KeyValuePair<SphereCollider, SphereCollider> pair, string message)
		{
			Engine.SendToAll(pair.Key.gameObject, message, pair.Value);
			Engine.SendToAll(pair.Value.gameObject, message, pair.Key);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Engine.Active<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		/// <summary>Pixels from the bottom left, and the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float k = Screen.height / 2f / (float)System.Math.Tan(fieldOfView / 2 * Mathf.Deg2Rad) / p.z;
			return new Vector3(Screen.width / 2f + p.x * k, Screen.height / 2f + p.y * k, p.z);
		}
	}
}
