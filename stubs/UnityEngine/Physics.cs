// Stand-in for the Unity engine's physics and camera: box and sphere colliders, Physics.Raycast
// (the nearest hit on an active object in the layer mask; a ray that starts inside a collider does
// not hit it), Rigidbody as a plain stand-in, and a perspective Camera.
using System;

namespace UnityEngine {

public enum TransparencySortMode { Orthographic }

public struct RaycastHit {
	public Vector3 point;
	public Collider collider;
	public float distance;

	public Transform transform { get { return collider == null ? null : collider.transform; } }
}

public abstract class Collider : Component {
	// The distance along a local ray to the surface, or -1 for a miss or a start inside.
	internal abstract float Intersect(Vector3 origin, Vector3 direction);
}

public class BoxCollider : Collider {
	public Vector3 center;
	public Vector3 size = Vector3.one;

	internal override float Intersect(Vector3 origin, Vector3 direction) {
		float near = float.NegativeInfinity, far = float.PositiveInfinity;
		float[] o = { origin.x - center.x, origin.y - center.y, origin.z - center.z };
		float[] d = { direction.x, direction.y, direction.z };
		float[] half = { size.x / 2, size.y / 2, size.z / 2 };
		for (int i = 0; i < 3; i++) {
			if (Math.Abs(d[i]) < 1e-12f) {
				if (Math.Abs(o[i]) > half[i])
					return -1;
				continue;
			}
			float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
		}
		return near > 0 && near <= far ? near : -1;
	}
}

public class SphereCollider : Collider {
	public Vector3 center;
	public float radius = 0.5f;

	internal override float Intersect(Vector3 origin, Vector3 direction) {
		Vector3 o = origin - center;
		float a = Vector3.Dot(direction, direction), b = 2 * Vector3.Dot(o, direction), c = Vector3.Dot(o, o) - radius * radius;
		float disc = b * b - 4 * a * c;
		if (c <= 0 || disc < 0)
			return -1;
		float t = (-b - (float)Math.Sqrt(disc)) / (2 * a);
		return t > 0 ? t : -1;
	}
}

public static class Physics {
	public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
		hit = default(RaycastHit);
		foreach (GameObject o in Engine.objects) {
			if (o.destroyed || !o.activeSelf || (layerMask & 1 << o.layer) == 0)
				continue;
			foreach (Component c in o.components) {
				Collider collider = c as Collider;
				if (collider == null)
					continue;
				// In the collider's own space the world distance is the same ray parameter.
				Transform t = o.transform;
				Quaternion inverse = Quaternion.Inverse(t.rotation);
				Vector3 s = t.lossyScale;
				Vector3 origin = inverse * (ray.origin - t.position);
				Vector3 direction = inverse * ray.direction;
				float at = collider.Intersect(new Vector3(origin.x / s.x, origin.y / s.y, origin.z / s.z), new Vector3(direction.x / s.x, direction.y / s.y, direction.z / s.z));
				if (at >= 0 && at <= distance && (hit.collider == null || at < hit.distance)) {
					hit.collider = collider;
					hit.distance = at;
					hit.point = ray.GetPoint(at);
				}
			}
		}
		return hit.collider != null;
	}

	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) {
		return Raycast(new Ray(origin, direction), out hit, distance, layerMask);
	}
}

public class Rigidbody : Component {
	// Nothing moves: the debris only has to exist.
	public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier) {
	}
}

public class Camera : Component {
	public float fieldOfView = 60;
	public TransparencySortMode transparencySortMode;

	// The active camera tagged MainCamera.
	public static Camera main {
		get {
			foreach (GameObject o in Engine.objects)
				if (o.activeSelf && !o.destroyed && o.tag == "MainCamera" && o.GetComponent<Camera>() != null)
					return o.GetComponent<Camera>();
			return null;
		}
	}

	public Ray ScreenPointToRay(Vector3 position) {
		float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
		float x = (2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height;
		float y = (2 * position.y / Screen.height - 1) * tan;
		return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
	}

	public Vector3 WorldToScreenPoint(Vector3 position) {
		Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
		float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
		float x = p.x / (p.z * tan * Screen.width / Screen.height);
		float y = p.y / (p.z * tan);
		return new Vector3((x + 1) * Screen.width / 2, (y + 1) * Screen.height / 2, p.z);
	}
}

}
