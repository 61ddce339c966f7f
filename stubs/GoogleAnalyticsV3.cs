// Stand-in for the analytics plugin (GoogleAnalyticsV3) that JNIBridge.googleAnalytics refers to:
// it prints what it would send.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen(string title) { Engine.print("analytics: screen " + title); }

	public void LogEvent(string category, string action, string label, long value) {
		Engine.print("analytics: event " + category + ", " + action + ", " + label + ", " + value);
	}
}
