// Stand-in for the Unity engine's immediate GUI as GUILogic.OnGUI uses it. A control answers the
// frame's mouse click inside its rect (GUI y counts from the top); the text field last clicked takes
// the frame's typed text in place of its own. The controls drawn are kept for the host to print.
using System.Collections.Generic;

namespace UnityEngine {

public static class GUI {
	public static bool changed;
	public static List<string> controls = new List<string>();
	static Rect focused;

	internal static void Reset() {
		controls.Clear();
		focused = new Rect(0, 0, 0, 0);
	}

	internal static void Begin() { controls.Clear(); }

	static bool Clicked(Rect r) {
		return Engine.mouseDown && r.Contains(new Vector2(Engine.mousePosition.x, Screen.height - Engine.mousePosition.y));
	}

	public static string TextField(Rect position, string text) {
		if (Clicked(position))
			focused = position;
		if (Engine.typed != null && focused.Equals(position) && Engine.typed != text) {
			text = Engine.typed;
			changed = true;
		}
		controls.Add("textfield " + position + " \"" + text + "\"");
		return text;
	}

	public static bool Button(Rect position, string text) {
		controls.Add("button " + position + " \"" + text + "\"");
		return Clicked(position);
	}

	public static bool Toggle(Rect position, bool value, string text) {
		if (Clicked(position)) {
			value = !value;
			changed = true;
		}
		controls.Add("toggle " + position + " \"" + text + "\" " + (value ? "on" : "off"));
		return value;
	}
}

}
