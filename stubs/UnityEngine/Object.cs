// Stand-in for the Unity engine's object model: Object, GameObject, Component, MonoBehaviour.
// Objects are active as in Unity 3 (each its own flag); prefabs are assets outside the scene;
// Instantiate clones a hierarchy and wakes the clone at once; Destroy waits for the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name { get; set; }
	internal bool destroyed;

	// A destroyed object compares equal to null, as in Unity.
	public static bool operator ==(Object a, Object b) {
		bool aNull = (object)a == null || a.destroyed;
		bool bNull = (object)b == null || b.destroyed;
		if (aNull || bNull)
			return aNull && bNull;
		return (object)a == (object)b;
	}

	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public override bool Equals(object o) { return o is Object && this == (Object)o; }
	public override int GetHashCode() { return base.GetHashCode(); }

	public static Object Instantiate(Object original) {
		// Only a GameObject passes this cast, and a component makes it throw. Unity accepts a
		// component here, clones its whole GameObject and returns the copied component.
		GameObject o = (GameObject)original;
		return Instantiate(o, o.transform.position, o.transform.rotation);
	}

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		// Same cast: a component makes it throw here, while Unity's Instantiate accepts one.
		GameObject clone = GameObject.Clone((GameObject)original, position, rotation);
		if (Engine.isAwake)
			Engine.Wake(clone, true);
		return clone;
	}

	public static void Destroy(Object o) { Destroy(o, 0); }

	public static void Destroy(Object o, float t) {
		if ((object)o != null)
			Engine.destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t));
	}

	/// <summary>
	/// The cast throws for a component, while Unity accepts one and keeps that component's
	/// GameObject.
	/// </summary>
	public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }
}

public sealed class GameObject : Object {
	public string tag = "Untagged";
	public int layer;
	internal bool activeSelf = true;
	internal bool isPrefab;
	internal bool kept;
	internal List<Component> components = new List<Component>();
	Transform ownTransform;

	public GameObject(string name) {
		this.name = name;
		ownTransform = new Transform();
		ownTransform.gameObject = this;
		components.Add(ownTransform);
		Engine.objects.Add(this);
	}

	public Transform transform { get { return ownTransform; } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }

	// Activating wakes the components that have not woken yet, as Unity does.
	public bool active {
		get { return activeSelf; }
		set {
			activeSelf = value;
			if (value && !isPrefab && Engine.isAwake)
				Engine.Wake(this, false);
		}
	}

	public void SetActiveRecursively(bool state) {
		active = state;
		foreach (Transform child in transform.children.ToArray())
			child.gameObject.SetActiveRecursively(state);
	}

	public Component AddComponent(Type type) {
		Component c = (Component)Activator.CreateInstance(type, true);
		c.gameObject = this;
		components.Add(c);
		if (activeSelf && !isPrefab && Engine.isAwake)
			Engine.Wake(this, false);
		return c;
	}

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

	public Component GetComponent(Type type) {
		foreach (Component c in components)
			if (type.IsInstanceOfType(c))
				return c;
		return null;
	}

	public Component GetComponent(string type) {
		foreach (Component c in components)
			for (Type t = c.GetType(); t != null; t = t.BaseType)
				if (t.Name == type)
					return c;
		return null;
	}

	public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

	public T[] GetComponents<T>() where T : Component {
		List<T> found = new List<T>();
		foreach (Component c in components)
			if (c is T)
				found.Add((T)c);
		return found.ToArray();
	}

	// Self first, then the children depth first; inactive objects are skipped.
	public Component GetComponentInChildren(Type type) {
		if (activeSelf) {
			Component c = GetComponent(type);
			if (c != null)
				return c;
		}
		foreach (Transform child in transform.children) {
			Component c = child.gameObject.GetComponentInChildren(type);
			if (c != null)
				return c;
		}
		return null;
	}

	public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

	public Component[] GetComponentsInChildren(Type type) {
		List<Component> found = new List<Component>();
		CollectInChildren(type, found);
		return found.ToArray();
	}

	public T[] GetComponentsInChildren<T>() where T : Component {
		return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)c);
	}

	void CollectInChildren(Type type, List<Component> found) {
		if (activeSelf)
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					found.Add(c);
		foreach (Transform child in transform.children)
			child.gameObject.CollectInChildren(type, found);
	}

	// "/A/B" starts at a root, "A/B" anywhere; only active scene objects are found.
	public static GameObject Find(string name) {
		bool fromRoot = name.StartsWith("/");
		string[] path = name.TrimStart('/').Split('/');
		foreach (GameObject o in Engine.objects) {
			if (o.destroyed || !o.activeSelf || o.name != path[path.Length - 1])
				continue;
			Transform t = o.transform;
			bool fits = true;
			for (int i = path.Length - 2; i >= 0 && fits; i--) {
				t = t.parent;
				fits = t != null && t.gameObject.name == path[i];
			}
			if (fits && (!fromRoot || t.parent == null))
				return o;
		}
		return null;
	}

	// Copies the hierarchy: public fields of scripts and the state of engine components; references
	// into the copied hierarchy point at the copy's own objects.
	internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation) {
		Dictionary<Object, Object> map = new Dictionary<Object, Object>();
		GameObject clone = CloneTree(original, null, map);
		clone.name = original.name + "(Clone)";
		clone.transform.SetWorld(position, rotation);
		foreach (KeyValuePair<Object, Object> pair in map)
			if (pair.Key is Component && !(pair.Key is Transform))
				CopyFields((Component)pair.Key, (Component)pair.Value, map);
		return clone;
	}

	static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map) {
		GameObject o = new GameObject(original.name);
		o.tag = original.tag;
		o.layer = original.layer;
		o.activeSelf = original.activeSelf;
		map[original] = o;
		map[original.transform] = o.transform;
		o.transform.CopyLocal(original.transform, parent);
		foreach (Component c in original.components) {
			if (c is Transform)
				continue;
			Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
			copy.gameObject = o;
			o.components.Add(copy);
			map[c] = copy;
		}
		foreach (Transform child in original.transform.children)
			CloneTree(child.gameObject, o.transform, map);
		return o;
	}

	static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
		bool script = from is MonoBehaviour;
		for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				// Private script fields are skipped even when marked SerializeField, while Unity
				// copies those on Instantiate.
				if (script && !f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute), false))
					continue;
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
	}

	static object CopyValue(object value, Dictionary<Object, Object> map) {
		if (value is Object && map.ContainsKey((Object)value))
			return map[(Object)value];
		if (value is Array && ((Array)value).Rank == 1) {
			Array copy = (Array)((Array)value).Clone();
			for (int i = 0; i < copy.Length; i++)
				copy.SetValue(CopyValue(copy.GetValue(i), map), i);
			return copy;
		}
		if (value is IList && value.GetType().IsGenericType)
			return Activator.CreateInstance(value.GetType(), value);
		return value;
	}
}

public class Component : Object {
	internal bool awoken;
	internal bool started;

	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Animation animation { get { return gameObject.animation; } }

	public string tag {
		get { return gameObject.tag; }
		set { gameObject.tag = value; }
	}

	public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
	public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
	public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
}

public class MonoBehaviour : Component {
}

}
