using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: runs the game the way the Unity player would, with the player's input read from a
/// script, one event a line.
/// Options: --platform android|editor, --scene 0|1|2|3|photo, --language German, --screen 1280x800,
/// --prefs playerprefs.json, --input script.txt (standard input without it).
/// </summary>
public static class Program {

	public static int Main(string[] args) {
		RuntimePlatform platform = RuntimePlatform.Android;
		int scene = 0;
		SystemLanguage language = SystemLanguage.English;
		int width = 1280, height = 800;
		string prefs = "playerprefs.json";
		TextReader input = Console.In;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			string value = args[i + 1];
			if (args[i] == "--platform")
				platform = value == "editor" ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android;
			else if (args[i] == "--scene")
				scene = value == "photo" ? Scenes.Photo : int.Parse(value);
			else if (args[i] == "--language")
				language = Enum.Parse<SystemLanguage>(value);
			else if (args[i] == "--screen") {
				width = int.Parse(value.Split('x')[0]);
				height = int.Parse(value.Split('x')[1]);
			} else if (args[i] == "--prefs")
				prefs = value;
			else if (args[i] == "--input")
				input = File.OpenText(value);
			else {
				Console.Error.WriteLine("unknown option " + args[i]);
				return 2;
			}
		}
		Host.Start(platform, scene, language, width, height, prefs);
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null)
			Host.Play(new string[] { line });
		return 0;
	}
}
