// Stand-in for the Unity engine's Transform: local position, rotation and scale under a parent
// chain. The world pose is kept beside the local one, so a value that is set reads back exactly.
using System.Collections.Generic;

namespace UnityEngine {

public class Transform : Component {
	internal List<Transform> children = new List<Transform>();
	Transform parentTransform;
	Vector3 localPos;
	Quaternion localRot = Quaternion.identity;
	Vector3 localScl = Vector3.one;
	Vector3 worldPos;
	Quaternion worldRot = Quaternion.identity;
	Vector3 worldScl = Vector3.one;
	// The angles last set, given back while the rotation is still the one they made.
	Vector3 eulerSet;
	Quaternion eulerSetRotation = new Quaternion(0, 0, 0, 0);

	// Setting the parent keeps the world pose.
	public Transform parent {
		get { return parentTransform; }
		set {
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
			localScl = value == null ? worldScl : Unscale(worldScl, value.worldScl);
			SetWorld(worldPos, worldRot);
		}
	}

	public Vector3 position {
		get { return worldPos; }
		set { SetWorld(value, worldRot); }
	}

	public Quaternion rotation {
		get { return worldRot; }
		set { SetWorld(worldPos, value); }
	}

	public Vector3 localPosition {
		get { return localPos; }
		set {
			localPos = value;
			UpdateWorld();
		}
	}

	public Vector3 localScale {
		get { return localScl; }
		set {
			localScl = value;
			UpdateWorld();
		}
	}

	public Vector3 eulerAngles {
		get { return worldRot == eulerSetRotation ? eulerSet : worldRot.eulerAngles; }
		set {
			rotation = Quaternion.Euler(value);
			eulerSet = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
			eulerSetRotation = worldRot;
		}
	}

	/// <summary>
	/// It is internal here, while Unity's lossyScale is public to scripts.
	/// </summary>
	internal Vector3 lossyScale { get { return worldScl; } }

	public Vector3 forward {
		get { return worldRot * Vector3.forward; }
		set { rotation = Quaternion.LookRotation(value); }
	}

	public Vector3 right { get { return worldRot * Vector3.right; } }
	public Vector3 up { get { return worldRot * Vector3.up; } }

	public void LookAt(Vector3 target, Vector3 worldUp) {
		if (target != worldPos)
			rotation = Quaternion.LookRotation(target - worldPos, worldUp);
	}

	public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }

	public void Rotate(Vector3 eulers) { rotation = worldRot * Quaternion.Euler(eulers); }
	public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

	public void RotateAround(Vector3 point, Vector3 axis, float angle) {
		Quaternion q = Quaternion.AngleAxis(angle, axis);
		SetWorld(point + q * (worldPos - point), q * worldRot);
	}

	public void Translate(Vector3 translation) { position = worldPos + worldRot * translation; }

	// A direct child by name, active or not.
	public Transform Find(string name) {
		// Only direct children's names are compared, so a name with a slash finds nothing. Unity's
		// Transform.Find also follows a path such as A/B.
		foreach (Transform child in children)
			if (child.gameObject.name == name)
				return child;
		return null;
	}

	internal void SetWorld(Vector3 pos, Quaternion rot) {
		worldPos = pos;
		worldRot = rot;
		if (parentTransform == null) {
			localPos = pos;
			localRot = rot;
		} else {
			Quaternion inverse = Quaternion.Inverse(parentTransform.worldRot);
			Vector3 p = inverse * (pos - parentTransform.worldPos);
			localPos = Unscale(p, parentTransform.worldScl);
			localRot = inverse * rot;
		}
		worldScl = parentTransform == null ? localScl : Vector3.Scale(parentTransform.worldScl, localScl);
		foreach (Transform child in children)
			child.UpdateWorld();
	}

	internal void CopyLocal(Transform original, Transform newParent) {
		parentTransform = newParent;
		if (newParent != null)
			newParent.children.Add(this);
		localPos = original.localPos;
		localRot = original.localRot;
		localScl = original.localScl;
		UpdateWorld();
	}

	void UpdateWorld() {
		if (parentTransform == null) {
			worldPos = localPos;
			worldRot = localRot;
			worldScl = localScl;
		} else {
			worldPos = parentTransform.worldPos + parentTransform.worldRot * Vector3.Scale(parentTransform.worldScl, localPos);
			worldRot = parentTransform.worldRot * localRot;
			worldScl = Vector3.Scale(parentTransform.worldScl, localScl);
		}
		foreach (Transform child in children)
			child.UpdateWorld();
	}

	// Divides by a scale; a zero axis inverts to 0, as in Unity.
	static Vector3 Unscale(Vector3 v, Vector3 s) {
		return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
	}

	static float Wrap(float angle) {
		float a = angle % 360;
		if (a < 0)
			a += 360;
		return a >= 360 ? 0 : a;
	}
}

}
