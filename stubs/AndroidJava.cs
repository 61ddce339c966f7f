// Stand-in for the phone's Java side behind Unity's AndroidJavaClass and AndroidJavaObject: the ads
// and the store. It prints each call it gets. The store answers unpaid: no product is acquired and a
// purchase never completes; only a test may mark a product acquired.
using System.Collections.Generic;

namespace UnityEngine {

public class AndroidJavaObject {
	public static List<int> acquiredProducts = new List<int>();
	protected string className;

	public T GetStatic<T>(string field) where T : AndroidJavaObject, new() {
		T o = new T();
		o.className = className + "." + field;
		return o;
	}

	public void Call(string method, params object[] args) { Print(method, args); }

	public T Call<T>(string method, params object[] args) {
		Print(method, args);
		if (method == "isProductAcquired")
			return (T)(object)acquiredProducts.Contains((int)args[0]);
		return default(T);
	}

	void Print(string method, object[] args) {
		Engine.print("java: " + className + "." + method + "(" + string.Join(", ", args) + ")");
	}
}

public class AndroidJavaClass : AndroidJavaObject {
	public AndroidJavaClass(string className) { this.className = className; }
}

}
