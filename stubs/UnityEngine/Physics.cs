// Stand-in for the Unity engine's physics (Rigidbody, colliders, wheels, raycasts): Unity is not
// to be had here. Nothing is simulated: velocities and wheel rpm are what the host sets, forces
// are only added up, and rays test the active BoxColliders as axis-aligned world boxes.
namespace UnityEngine {
	public enum ForceMode { Force, Impulse }
	public enum Space { World, Self }

	public class Rigidbody : Component {
		public Vector3 velocity, centerOfMass;
		public float mass = 1, drag;
		/// <summary>Every force added, summed: nothing moves by it.</summary>
		public Vector3 forces;
		/// <summary>
		/// The mode is ignored, so an impulse is summed just like a force.
		/// </summary>
		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) { forces = forces + force; }
		public void AddForceAtPosition (Vector3 force, Vector3 position) { forces = forces + force; }
		public void Sleep () { velocity = Vector3.zero; }
		/// <summary>
		/// Angular motion is ignored and every point gets the body's velocity, unlike Unity, which
		/// adds the spin around the centre of mass.
		/// </summary>
		public Vector3 GetPointVelocity (Vector3 point) { return velocity; }
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one, center;
	}

	public struct WheelFrictionCurve {
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	public struct JointSpring {
		public float spring, damper;
	}

	public struct WheelHit {
		public Vector3 point, normal;
		public Collider collider;
	}

	public class WheelCollider : Collider {
		/// <summary>Set by the host: how fast the wheel turns.</summary>
		public float rpm;
		public float radius = 0.5f, suspensionDistance = 0.3f;
		public float motorTorque, brakeTorque, steerAngle;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
		public bool GetGroundHit (out WheelHit hit) {
			bool grounded = Physics.Raycast(transform.position, -transform.up, out RaycastHit ray, suspensionDistance + radius);
			hit = new WheelHit { point = ray.point, normal = ray.normal, collider = ray.collider };
			return grounded;
		}
	}

	public class Collision {
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Collision (Collider collider) { this.collider = collider; }
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		const int DefaultRaycastLayers = ~4;

		/// <summary>The nearest active box the ray enters within distance; a ray starting inside a box does not hit it.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask = DefaultRaycastLayers) {
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (GameObject go in World.objects.ToArray()) {
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components) {
					if (!(c is BoxCollider box) || !box.enabled) continue;
					Vector3 s = go.transform.lossyScale;
					Vector3 center = go.transform.position + new Vector3(box.center.x * s.x, box.center.y * s.y, box.center.z * s.z);
					Vector3 half = new Vector3(Mathf.Abs(box.size.x * s.x), Mathf.Abs(box.size.y * s.y), Mathf.Abs(box.size.z * s.z)) / 2;
					float[] o = { origin.x - center.x, origin.y - center.y, origin.z - center.z }, dir = { d.x, d.y, d.z }, h = { half.x, half.y, half.z };
					float near = float.MinValue, far = float.MaxValue;
					int axis = -1;
					bool miss = false;
					for (int i = 0; i < 3 && !miss; i++) {
						if (Mathf.Abs(dir[i]) < 1e-7f) { miss = o[i] < -h[i] || o[i] > h[i]; continue; }
						float t1 = (-h[i] - o[i]) / dir[i], t2 = (h[i] - o[i]) / dir[i];
						if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
						if (t1 > near) { near = t1; axis = i; }
						far = Mathf.Min(far, t2);
						miss = near > far;
					}
					if (miss || axis < 0 || near < 0 || near > best) continue;
					best = near;
					found = true;
					float[] n = new float[3];
					n[axis] = dir[axis] > 0 ? -1 : 1;
					hit = new RaycastHit { point = origin + d * near, normal = new Vector3(n[0], n[1], n[2]), distance = near, collider = box };
				}
			}
			return found;
		}

		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = DefaultRaycastLayers) {
			return Raycast(start, end - start, out hit, Vector3.Distance(start, end), layerMask);
		}
	}
}
