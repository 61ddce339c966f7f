// Stand-in for Unity's UnityScript runtime (UnityScript.Lang): the dynamic Array and the global
// parseInt and parseFloat, which read numbers the invariant way, exponents included.
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang {

public class Array {
	List<object> items = new List<object>();

	public int length { get { return items.Count; } }

	public void Push(object value) { items.Add(value); }

	public object Pop() {
		object last = items[items.Count - 1];
		items.RemoveAt(items.Count - 1);
		return last;
	}
}

public static class UnityBuiltins {
	public static int parseInt(string value) { return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture); }

	public static float parseFloat(string value) { return float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture); }
}

}
