// Stand-in for the Unity engine's runtime services: Time, Screen, Application, Debug, Input and
// PlayerPrefs, with the settings the host chose (Engine). PlayerPrefs are kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine {

public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

public enum SystemLanguage { Catalan, Dutch, English, French, German, Italian, Portuguese, Russian, Spanish }

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public enum KeyCode { UpArrow, DownArrow, RightArrow }

public struct Touch {
	public int fingerId;
	public TouchPhase phase;
	public Vector2 position;
	public Vector2 deltaPosition;
}

public static class Time {
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
}

public static class Screen {
	public static int width { get { return Engine.screenWidth; } }
	public static int height { get { return Engine.screenHeight; } }
}

public static class Application {
	public static RuntimePlatform platform { get { return Engine.platform; } }
	public static SystemLanguage systemLanguage { get { return Engine.language; } }

	// Loads at the end of the frame.
	public static void LoadLevel(int index) { Engine.pendingLevel = index; }

	public static void Quit() { Engine.quit = true; }

	// The renderer is not rebuilt: the picture is a blank placeholder, one black pixel as a PNG.
	public static void CaptureScreenshot(string filename) {
		string folder = Path.GetDirectoryName(Path.GetFullPath(filename));
		if (!Directory.Exists(folder)) {
			Engine.print("error: cannot save the screenshot, no folder " + folder);
			return;
		}
		File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC"));
		Engine.print("screenshot: " + filename);
	}
}

public static class Debug {
	public static void Log(object message) { Engine.print("log: " + message); }
}

public static class Input {
	public static Touch[] touches { get { return (Touch[])Engine.touches.Clone(); } }
	public static Vector3 mousePosition { get { return Engine.mousePosition; } }

	// Fire1 is the left mouse button.
	public static bool GetButtonDown(string button) { return Engine.mouseDown; }
	/// <summary>
	/// Both button methods ignore the name and read the same mouse flags, while Unity looks up the
	/// named input button.
	/// </summary>
	public static bool GetButtonUp(string button) { return Engine.mouseUp; }

	public static bool GetKeyDown(string name) { return Engine.keys.Contains(name); }
	public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key.ToString()); }
}

public static class PlayerPrefs {
	static string path;
	static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

	internal static void Load(string file) {
		path = file;
		values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
	}

	public static int GetInt(string key, int defaultValue) {
		JsonElement v;
		return values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
	}

	public static string GetString(string key, string defaultValue) {
		JsonElement v;
		return values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
	}

	public static void SetInt(string key, int value) { Set(key, JsonSerializer.SerializeToElement(value)); }

	public static void SetString(string key, string value) { Set(key, JsonSerializer.SerializeToElement(value)); }

	/// <summary>
	/// The whole file is written on every set, while Unity keeps the values in memory until
	/// PlayerPrefs.Save or quit.
	/// </summary>
	static void Set(string key, JsonElement value) {
		values[key] = value;
		File.WriteAllText(path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
	}
}

}
