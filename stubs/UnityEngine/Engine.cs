// Stand-in for the Unity player's own loop, which Unity does not expose: the host's side of the
// engine. The host builds the scenes, feeds the input and runs frames of 1/60 s; each frame runs
// Start, Update, FixedUpdate, OnGUI, animation events, destroys and a pending scene load.
using System;
using System.Collections.Generic;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Example")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine {

public static class Engine {
	public static Action<string> print = Console.WriteLine;
	// Builds scene n; its objects wake once it is built.
	public static Action<int> buildScene;
	public static RuntimePlatform platform = RuntimePlatform.Android;
	public static SystemLanguage language = SystemLanguage.English;
	public static int screenWidth = 1280;
	public static int screenHeight = 800;
	public static bool quit;

	internal static int frame;
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
	internal static List<Animation> playing = new List<Animation>();
	internal static bool isAwake;
	internal static int pendingLevel = -1;
	internal static Touch[] touches = new Touch[0];
	internal static Vector3 mousePosition;
	internal static bool mouseDown;
	internal static bool mouseUp;
	internal static HashSet<string> keys = new HashSet<string>();
	internal static string typed;
	static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

	// A fresh engine with no objects at time 0, reading the player prefs from the given file.
	public static void Reset(string prefsPath) {
		objects.Clear();
		destroys.Clear();
		playing.Clear();
		isAwake = false;
		pendingLevel = -1;
		quit = false;
		frame = 0;
		touches = new Touch[0];
		SetMouse(Vector3.zero, false, false);
		keys.Clear();
		typed = null;
		GUI.Reset();
		PlayerPrefs.Load(prefsPath);
	}

	// Turns a built hierarchy into an asset: out of the scene, never woken or found.
	public static GameObject Prefab(GameObject root) {
		objects.Remove(root);
		root.isPrefab = true;
		foreach (Transform child in root.transform.children)
			Prefab(child.gameObject);
		return root;
	}

	public static void LoadScene(int index) {
		pendingLevel = -1;
		foreach (GameObject o in objects.ToArray())
			if (!IsKept(o))
				DestroyNow(o);
		isAwake = false;
		buildScene(index);
		print("scene: " + index);
		isAwake = true;
		foreach (GameObject o in objects.ToArray())
			Wake(o, false);
	}

	// A finger's touch for the next frame; a held finger stays Stationary until it ends. The first
	// finger also drives the mouse, as on a phone.
	public static void SetTouch(int finger, TouchPhase phase, Vector2 position) {
		int i = Array.FindIndex(touches, t => t.fingerId == finger);
		if (i < 0) {
			Array.Resize(ref touches, touches.Length + 1);
			i = touches.Length - 1;
			touches[i].fingerId = finger;
			touches[i].position = position;
		}
		touches[i].deltaPosition = position - touches[i].position;
		touches[i].position = position;
		touches[i].phase = phase;
		if (i == 0)
			SetMouse(position, phase == TouchPhase.Began, phase == TouchPhase.Ended);
	}

	public static void SetMouse(Vector3 position, bool down, bool up) {
		mousePosition = position;
		mouseDown = down;
		mouseUp = up;
	}

	public static void PressKey(string key) { keys.Add(key); }

	public static void Type(string text) { typed = text; }

	public static void Frame() {
		Time.time = frame / 60f;
		Time.deltaTime = 1 / 60f;
		// A script starts the first frame its object is active when its turn comes.
		foreach (Component c in Scripts())
			if (!c.started && c.gameObject.activeSelf) {
				c.started = true;
				Call(c, "Start");
			}
		foreach (string message in new string[] { "Update", "FixedUpdate" })
			foreach (Component c in Scripts())
				if (c.started)
					Call(c, message);
		GUI.Begin();
		foreach (Component c in Scripts())
			if (c.started) {
				GUI.changed = false;
				Call(c, "OnGUI");
			}
		foreach (Animation a in playing.ToArray())
			a.Advance(Time.deltaTime);
		foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			if (d.Value <= Time.time) {
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		touches = Array.FindAll(touches, t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		for (int i = 0; i < touches.Length; i++) {
			touches[i].phase = TouchPhase.Stationary;
			touches[i].deltaPosition = Vector2.zero;
		}
		mouseDown = mouseUp = false;
		keys.Clear();
		typed = null;
		frame++;
		if (pendingLevel != -1)
			LoadScene(pendingLevel);
	}

	// Sends a message, such as OnApplicationPause, to every script that is awake.
	public static void Send(string message, object argument) {
		foreach (Component c in Scripts())
			Call(c, message, argument);
	}

	internal static void Wake(GameObject o, bool withChildren) {
		if (o.activeSelf)
			foreach (Component c in o.components.ToArray())
				if (!c.awoken) {
					c.awoken = true;
					Call(c, "Awake");
				}
		if (withChildren)
			foreach (Transform child in o.transform.children.ToArray())
				Wake(child.gameObject, true);
	}

	// The awake scripts of active objects, in the order the objects were made.
	static List<Component> Scripts() {
		List<Component> found = new List<Component>();
		foreach (GameObject o in objects.ToArray())
			if (o.activeSelf && !o.destroyed)
				foreach (Component c in o.components)
					if (c is MonoBehaviour && c.awoken)
						found.Add(c);
		return found;
	}

	internal static void Call(Component c, string message, params object[] arguments) {
		if (c.destroyed || !c.gameObject.activeSelf)
			return;
		string key = c.GetType().FullName + "." + message;
		MethodInfo m;
		if (!methods.TryGetValue(key, out m)) {
			m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			methods[key] = m;
		}
		if (m == null || m.GetParameters().Length != arguments.Length)
			return;
		try {
			m.Invoke(c, arguments);
		} catch (TargetInvocationException e) {
			// Unity reports the exception and goes on with the frame.
			print("exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + c.GetType().Name + "." + message + e.InnerException.StackTrace.Split('\n')[0]);
		}
	}

	internal static void DestroyNow(Object o) {
		if (o.destroyed)
			return;
		o.destroyed = true;
		GameObject g = o as GameObject;
		if ((object)g != null) {
			foreach (Transform child in g.transform.children.ToArray())
				DestroyNow(child.gameObject);
			if (g.transform.parent != null)
				g.transform.parent.children.Remove(g.transform);
			foreach (Component c in g.components)
				c.destroyed = true;
			objects.Remove(g);
		} else if (o is Component)
			((Component)o).gameObject.components.Remove((Component)o);
	}

	static bool IsKept(GameObject o) {
		for (Transform t = o.transform; t != null; t = t.parent)
			if (t.gameObject.kept)
				return true;
		return false;
	}
}

}
