/*
 * Runs the game from a text script: Start resets the engine with the given prefs string, fixes
 * platform, language and screen size, hooks Scenes.Build in as the scene builder and loads the
 * first scene. Play then passes each script line to Event, which turns it into mouse, touch, key
 * or text input and advances Engine frames. Show prints a plain-text snapshot of what is visible
 * through Engine.print, and Piece, Pixel, OnScreen and Active are its helpers. Engine.quit, once
 * the game sets it, ends Play and cuts waits short.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part that the Unity player would: starts the app on the chosen scene, plays the
/// player's input one event a frame, and prints what the screen shows.
/// </summary>
public static class Host {

	public static void Start(RuntimePlatform platform, int scene, SystemLanguage language, int width, int height, string prefs) {
		// Invariant culture lets float.Parse in Event read "0.5" with a dot whatever the machine's
		// locale, and keeps printed numbers the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset(prefs);
		Engine.platform = platform;
		Engine.language = language;
		Engine.screenWidth = width;
		Engine.screenHeight = height;
		// This is set before LoadScene so that the index passed in is built by Scenes.Build, which
		// knows 0 to 4.
		Engine.buildScene = Scenes.Build;
		Engine.LoadScene(scene);
	}

	public static void Play(IEnumerable<string> lines) {
		foreach (string line in lines) {
			// Quit is checked before each line. When an event sets Engine.quit, "quit" is printed
			// right after that event and every later line is skipped.
			if (Engine.quit)
				return;
			Event(line.Trim());
			if (Engine.quit)
				Engine.print("quit");
		}
	}

	/// <summary>
	/// Splitting on '\n' leaves the '\r' of CRLF scripts, which the Trim in Play removes before
	/// Event sees the line.
	/// </summary>
	public static void Play(string script) { Play(script.Split('\n')); }

	// One line of the input script; each event takes a frame (an editor's down two), a tap two or three, a wait as many as it lasts.
	public static void Event(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Runs of spaces count as one separator. An empty line, or one whose first word starts
		// with '#', is skipped without a frame.
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		if (w[0] == "down" || w[0] == "move" || w[0] == "up" || w[0] == "cancel") {
			Vector2 p = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
			// In the editor the pointer is a mouse. Move, up and cancel each set it once, and
			// cancel counts as neither pressed nor released.
			if (Engine.platform == RuntimePlatform.WindowsEditor) {
				// The pointer moves to its point for a frame before it presses there.
				if (w[0] == "down") {
					Engine.SetMouse(p, false, false);
					Engine.Frame();
				}
				Engine.SetMouse(p, w[0] == "down", w[0] == "up");
			} else
				Engine.SetTouch(w.Length > 3 ? int.Parse(w[3]) : 0, w[0] == "down" ? TouchPhase.Began : w[0] == "move" ? TouchPhase.Moved : w[0] == "up" ? TouchPhase.Ended : TouchPhase.Canceled, p);
			Engine.Frame();
		} else if (w[0] == "tap") {
			// Going back through Event keeps the editor's extra move frame before the press.
			Event("down " + w[1] + " " + w[2]);
			Event("up " + w[1] + " " + w[2]);
		} else if (w[0] == "key") {
			Engine.PressKey(w[1]);
			Engine.Frame();
		} else if (w[0] == "type") {
			// Everything after the first space is typed with its inner spaces kept: "type ab c"
			// types "ab c".
			Engine.Type(line.Substring(line.IndexOf(' ') + 1));
			Engine.Frame();
		} else if (w[0] == "wait") {
			// Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames and "wait
			// 0" runs none.
			for (int i = (int)Math.Round(float.Parse(w[1]) * 60); i > 0 && !Engine.quit; i--)
				Engine.Frame();
		} else if (w[0] == "suspend") {
			// Only a pause with true is sent. Nothing here sends false to resume.
			Engine.Send("OnApplicationPause", true);
			Engine.Frame();
		} else if (w[0] == "show")
			Show(w.Length > 1 && w[1] == "tiles");
		else
			Engine.print("unknown input: " + line);
	}

	// What the screen shows, one line a thing.
	public static void Show(bool withTiles) {
		Camera camera = Camera.main;
		Engine.print("camera at " + camera.transform.position + " looking " + camera.transform.forward);
		// Texts and textures parked off the screen are not shown.
		foreach (GUIText t in Active<GUIText>())
			if (t.text != "" && OnScreen(t.transform.position.x * Screen.width + t.pixelOffset.x, 0))
				Engine.print("text " + t.gameObject.name + " \"" + t.text.Replace("\n", "\\n") + "\"");
		foreach (TextMesh t in Active<TextMesh>())
			Engine.print("textmesh " + t.gameObject.name + " \"" + t.text + "\" at " + Pixel(t.transform.position));
		foreach (GUITexture t in Active<GUITexture>()) {
			Rect r = t.ScreenRect();
			// Only the horizontal span is tested, so a rect is printed while any part of its width
			// overlaps the screen.
			if (OnScreen(r.x, r.width))
				Engine.print("texture " + t.gameObject.name + " " + (t.texture == null ? "none" : t.texture.name) + " alpha " + t.color.a.ToString("0.##") + " rect " + r);
		}
		GameObject game = GameObject.Find("/Game");
		if (game != null) {
			Game g = game.GetComponent<Game>();
			// Lasers are listed through their foot object, with null entries skipped. Null or
			// inactive objects from any list are left out. The order is mirrors, lasers, pillars,
			// obstacles, receivers.
			foreach (GameObject o in g.mirrorInstances.Concat(g.laserInstances.Where(l => l != null).Select(l => l.foot.gameObject)).Concat(g.pillarInstances).Concat(g.obstacleInstances).Concat(g.receiverInstances))
				if (o != null && o.active)
					Engine.print(Piece(o));
			// The 21 by 11 grid is walked column by column. Empty cells are skipped, and
			// IsEmpty(0) picks "free" or "taken".
			if (withTiles)
				for (int x = 0; x < 21; x++)
					for (int z = 0; z < 11; z++)
						if (g.tileInstances[x, z] != null)
							Engine.print("tile (" + x + "," + z + ") " + (g.tileInstances[x, z].IsEmpty(0) ? "free" : "taken") + " at " + Pixel(g.tileInstances[x, z].position));
		}
		foreach (LineRenderer l in Active<LineRenderer>())
			if (l.positions.Count > 1)
				Engine.print("beam " + l.material.name + " " + string.Join(" ", l.positions));
		foreach (string control in GUI.controls)
			Engine.print("gui " + control);
		// Only root objects count, so a mirror's plane or a laser's cannon appears through its
		// parent. Line renderers are left out because beams are printed above.
		string[] models = Engine.objects.Where(o => o.active && o.transform.parent == null && o.GetComponent<Renderer>() != null && !(o.GetComponent<Renderer>() is LineRenderer)).Select(o => o.name).ToArray();
		Engine.print("models: " + string.Join(", ", models));
	}

	// A piece with its tile, level and the pixel to tap it at.
	static string Piece(GameObject o) {
		// The tap point is the Selector child's position if there is one, else the object's own.
		// Tile and level come from the first of Mirror, Laser, Pillar or Receiver found; otherwise
		// an Obstacle must be on the object.
		Selector selector = o.GetComponentInChildren<Selector>();
		Vector3 at = selector != null ? selector.transform.position : o.transform.position;
		Mirror mirror = o.GetComponentInChildren<Mirror>();
		Laser laser = o.GetComponentInChildren<Laser>();
		Pillar pillar = o.GetComponent<Pillar>();
		Receiver receiver = o.GetComponent<Receiver>();
		Obstacle obstacle = o.GetComponent<Obstacle>();
		int[] tile = mirror != null ? new int[] { mirror.tileX, mirror.tileZ, mirror.level } : laser != null ? new int[] { laser.tileX, laser.tileZ, laser.level } : pillar != null ? new int[] { pillar.tileX, pillar.tileZ, pillar.level } : receiver != null ? new int[] { receiver.tileX, receiver.tileZ, receiver.level } : new int[] { obstacle.tileX, obstacle.tileZ, obstacle.level };
		// A mirror reports the laser in its first laserIDs slot unless that slot holds -1. A
		// receiver always reports its laserID.
		string state = mirror != null && mirror.laserIDs[0] != -1 ? " lit by laser " + mirror.laserIDs[0] : receiver != null ? " for laser " + receiver.laserID : "";
		return "piece " + o.tag + " (" + tile[0] + "," + tile[1] + ") level " + tile[2] + state + " at " + Pixel(at);
	}

	/// <summary>
	/// On an 800-pixel screen, x -50 with width 100 passes (50 &gt;= 0), while x -200 with width
	/// 100 fails (-100 &lt; 0).
	/// </summary>
	static bool OnScreen(float x, float width) { return x < Screen.width && x + width >= 0; }

	static string Pixel(Vector3 world) {
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		// A screen z at or below zero means the point lies behind the camera, so it has no pixel
		// to tap.
		return p.z > 0 ? Math.Round(p.x) + " " + Math.Round(p.y) : "behind the camera";
	}

	static IEnumerable<T> Active<T>() where T : Component {
		return Engine.objects.Where(o => o.active).SelectMany(o => o.GetComponents<T>());
	}
}
