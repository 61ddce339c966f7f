using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the app through the example's host, with its own player-prefs file, recording what it
/// prints; and the pixels a player's finger goes to.
/// </summary>
public class Play : IDisposable {
	public List<string> printed = new List<string>();
	List<string> exceptions = new List<string>();
	public string prefs = Path.GetTempFileName();

	public Play(string savedPrefs = null) {
		File.Delete(prefs);
		if (savedPrefs != null)
			File.WriteAllText(prefs, savedPrefs);
		Engine.print = line => {
			printed.Add(line);
			if (line.StartsWith("exception"))
				exceptions.Add(line);
		};
	}

	public Play Start(int scene, RuntimePlatform platform = RuntimePlatform.Android, SystemLanguage language = SystemLanguage.English, int width = 1280) {
		printed.Clear();
		Host.Start(platform, scene, language, width, 800, prefs);
		return this;
	}

	public Play Input(string script) {
		Host.Play(script);
		return this;
	}

	// Starts the app with level n unlocked and last played, and plays it from level select.
	public static Play Level(int n, SystemLanguage language = SystemLanguage.English) {
		Play play = new Play("{\"LastLevelPlayed\": " + n + ", \"Level" + n + "\": 1}");
		play.Start(1, RuntimePlatform.Android, language).Input(Tap(Find<GUITexture>("PlayButton")) + "wait 1");
		return play;
	}

	// Taps through the tutorial pages until the box is closed.
	public Play CloseTutorial() {
		for (int i = 0; i < 5 && state.gameMode == "dialog"; i++)
			Input("tap 640 400\nwait 0.5");
		return this;
	}

	public static State state { get { return Find<State>("/State(Clone)"); } }
	public static Game game { get { return Find<Game>("/Game"); } }

	public static T Find<T>(string name) where T : Component {
		GameObject o = GameObject.Find(name);
		return o == null ? null : o.GetComponent<T>();
	}

	// A part of the dialog box, such as DialogText or ForwardButton.
	public static T DialogPart<T>(string name) where T : Component { return GameObject.Find("DialogBox").transform.Find(name).GetComponent<T>(); }

	// The rating stars the won dialog has lit.
	public static int Stars() { return Enumerable.Range(1, 5).Count(i => DialogPart<GUITexture>("RatingStar" + i).color.a >= 0.5f); }

	public static Vector2 Pixel(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	// Where a piece shows: its selector, which a tap hits.
	public static Vector2 Pixel(GameObject piece) { return Pixel(piece.GetComponentInChildren<Selector>().transform.position); }

	public static GameObject MirrorAt(int tileX, int tileZ) { return game.tileInstances[tileX, tileZ].GetMirror().foot.gameObject; }

	public static Vector2 Pixel(int tileX, int tileZ) { return Pixel(game.tileInstances[tileX, tileZ].position); }

	public static Vector2 Center(GUIElement button) {
		Rect r = button.ScreenRect();
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	public static string Tap(GUIElement button) { return Tap(Center(button)); }

	// The centre of a stock button, where a piece is taken from.
	public static Vector2 Stock(string item) { return Center(Find<GUITexture>("AddItem" + item)); }

	public static string Tap(Vector2 p) { return "tap " + p.x + " " + p.y + "\n"; }

	// A finger drawn from one pixel to another in a few steps, then lifted.
	public static string Drag(Vector2 from, Vector2 to, int finger = 0) {
		string script = "down " + from.x + " " + from.y + " " + finger + "\n";
		for (int i = 1; i <= 4; i++) {
			Vector2 p = from + (to - from) * (i / 4f);
			script += "move " + p.x + " " + p.y + " " + finger + "\n";
		}
		return script + "up " + to.x + " " + to.y + " " + finger + "\n";
	}

	public string Prefs() { return File.ReadAllText(prefs); }

	// A script that threw fails the test, whatever the test checked.
	public void Dispose() {
		File.Delete(prefs);
		Assert.Empty(exceptions);
	}
}
