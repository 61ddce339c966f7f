/*
 * Drives the level editor of scene 2 on the WindowsEditor platform, and the photo scene, through
 * taps at fixed screen pixels, key presses and typed text. After each step it checks the piece
 * arrays, tiles, GUI texts and board string. The helpers build the input script: the constants tap
 * the build-mode toggle, the board text field and the get-setup button, and Click taps a piece or
 * a tile and then waits a tenth of a second. Pieces turns every placed piece into one string to
 * compare with. Build mode is switched on before editing and off again to play a board.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// J19 the level editor in the Unity editor, J20 the photo scene.
public class EditorTests {

	/// <summary>
	/// These are screen pixels of the build-mode toggle, the board text field and the get-setup
	/// button. The toggle and the button add a 0.1 s wait, while textField is always followed by a
	/// type command.
	/// </summary>
	const string buildMode = "tap 400 325\nwait 0.1\n";
	const string textField = "tap 400 780\n";
	const string getSetup = "tap 350 735\nwait 0.1\n";

	/// <summary>
	/// Starts scene 2 as the WindowsEditor platform and runs it for a tenth of a second before the
	/// tests send input.
	/// </summary>
	static Play Editor() {
		Play play = new Play();
		play.Start(2, RuntimePlatform.WindowsEditor).Input("wait 0.1");
		return play;
	}

	// A click on a piece selects it, or drops the selection when one is held.
	static string Click(GameObject piece) { return Play.Tap(Play.Pixel(piece)) + "wait 0.1\n"; }

	/// <summary>
	/// Taps the pixel that Play.Pixel gives for a board tile. With a piece selected, this moves the
	/// piece to that tile.
	/// </summary>
	static string Click(int tileX, int tileZ) { return Play.Tap(Play.Pixel(tileX, tileZ)) + "wait 0.1\n"; }

	/// <summary>
	/// Mirrors come first as tag plus tileX,tileZ,level, then receivers as R plus
	/// tileX,tileZ,laserID, then lasers as L plus tileX,tileZ, all joined by spaces. The board in
	/// the text-field test gives "MirrorTurnable14,5,0 R10,5,0 L6,5".
	/// </summary>
	static string Pieces(Game g) {
		return string.Join(" ", Enumerable.Range(0, g.mirrorIndex).Select(i => g.mirrorInstances[i].GetComponentInChildren<Mirror>()).Select(m => m.foot.tag + m.tileX + "," + m.tileZ + "," + m.level)
			.Concat(Enumerable.Range(0, g.receiverIndex).Select(i => g.receiverInstances[i].GetComponent<Receiver>()).Select(r => "R" + r.tileX + "," + r.tileZ + "," + r.laserID))
			.Concat(Enumerable.Range(0, g.laserIndex).Select(i => g.laserInstances[i]).Select(l => "L" + l.tileX + "," + l.tileZ)));
	}

	[Fact]
	public void BuildModeToggleShowsTheHiddenSelectorsAndOffClearsTheAngles() {
		using (Play play = Editor()) {
			Game g = Play.game;
			// Outside build mode the obstacle's selector is hidden. In build mode the selectors of
			// obstacles and receivers show and AngleX reads "-". Leaving build mode hides them
			// again and empties AngleX.
			Assert.False(g.editorMode);
			Assert.False(g.obstacleInstances[0].GetComponent<Obstacle>().selector.gameObject.active);
			play.Input(buildMode);
			Assert.True(g.editorMode);
			Assert.True(g.obstacleInstances[0].GetComponent<Obstacle>().selector.gameObject.active);
			Assert.True(g.receiverInstances[2].GetComponent<Receiver>().selector.gameObject.active);
			Assert.Equal("-", Play.Find<GUIText>("AngleX").text);
			play.Input(buildMode);
			Assert.False(g.editorMode);
			Assert.False(g.receiverInstances[2].GetComponent<Receiver>().selector.gameObject.active);
			Assert.Equal("", Play.Find<GUIText>("AngleX").text);
		}
	}

	[Fact]
	public void KeysAddPiecesThatClicksSelectMoveRaiseAndPutOffAndOnTheBoard() {
		using (Play play = Editor()) {
			Game g = Play.game;
			// Key o adds a second obstacle at index 1. It is selected, moved to tile 2,5 and
			// raised one level with UpArrow.
			play.Input(buildMode + "key o\nwait 0.1");
			GameObject obstacle = g.obstacleInstances[1];
			play.Input(Click(obstacle) + Click(2, 5) + "key UpArrow\nwait 0.1");
			Obstacle o = obstacle.GetComponent<Obstacle>();
			Assert.Equal(new int[] { 2, 5, 1 }, new int[] { o.tileX, o.tileZ, o.level });
			// At level 1 the obstacle's y must be 3.25 to three decimals, tile 2,5 must be taken
			// at level 1, and AngleX must read "0".
			Assert.Equal(1.25f + 2, obstacle.transform.position.y, 3);
			Assert.False(g.tileInstances[2, 5].IsEmpty(1));
			Assert.Equal("0", Play.Find<GUIText>("AngleX").text);

			// Clicking the obstacle again drops the selection. Key r adds receiver 3, RightArrow
			// sets its laser ID to 1 while it is selected, and the tile click moves it to 2,3.
			play.Input(Click(obstacle) + "key r\nwait 0.1");
			GameObject box = g.receiverInstances[3];
			play.Input(Click(box) + "key RightArrow\nwait 0.1\n" + Click(2, 3));
			Receiver r = box.GetComponent<Receiver>();
			Assert.Equal(new int[] { 2, 3, 1 }, new int[] { r.tileX, r.tileZ, r.laserID });

			// Key l adds laser 2, which is moved to tile 3,4. The last click on its foot drops the
			// selection.
			play.Input(Click(box) + "key l\nwait 0.1");
			Laser laser = g.laserInstances[2];
			play.Input(Click(laser.foot.gameObject) + Click(3, 4));
			Assert.Equal(new int[] { 3, 4 }, new int[] { laser.tileX, laser.tileZ });
			play.Input(Click(laser.foot.gameObject));

			// Keys m, t and v add a Mirror, a MirrorTurnable and a MirrorMoveable at indices 7 to
			// 9, all at tileX 0. Key p brings pillarIndex to 2.
			play.Input("key m\nkey t\nkey v\nkey p\nwait 0.1");
			Assert.Equal(new string[] { "Mirror", "MirrorTurnable", "MirrorMoveable" }, g.mirrorInstances.Skip(7).Take(3).Select(m => m.tag));
			Assert.True(new int[] { 7, 8, 9 }.All(i => g.mirrorInstances[i].GetComponentInChildren<Mirror>().tileX == 0));
			Assert.Equal(2, g.pillarIndex);

			GameObject mirror = g.mirrorInstances[0];
			// Key 0 takes the selected mirror off the board: it turns inactive, tile 14,5 loses it
			// and offboardIndexMirror120 counts one. Key 9 puts it back and the count returns to
			// 0.
			play.Input(Click(mirror) + "key 0\nwait 0.1");
			Assert.False(mirror.active);
			Assert.Equal(1, g.offboardIndexMirror120.length);
			Assert.Null(g.tileInstances[14, 5].GetMirror());
			play.Input("key 9\nwait 0.1");
			Assert.True(mirror.active);
			Assert.NotNull(g.tileInstances[14, 5].GetMirror());
			Assert.Equal(0, g.offboardIndexMirror120.length);
		}
	}

	[Fact]
	public void TextFieldLoadsABoardAndGetSetupWritesItBackWithTheRecordedHint() {
		// Typed into the text field, this board yields a turnable mirror at 14,5, a receiver at
		// 10,5 with laser ID 0 and a laser at 6,5, as the Pieces check shows.
		string board = "T/14-5=1|0$0*270;R/10-5&0,0,1,?0|0;L/6-5|0$0*90?;";
		using (Play play = Editor()) {
			Game g = Play.game;
			play.Input(buildMode + textField + "type " + board + "\nwait 0.1");
			Assert.Equal("MirrorTurnable14,5,0 R10,5,0 L6,5", Pieces(g));
			// Build mode goes off so the board can be played, and the laser is dragged onto the
			// mirror. Build mode then goes on again and get setup writes boardString.
			play.Input(buildMode + Play.Drag(Play.Pixel(g.laserInstances[0].foot.gameObject), Play.Pixel(Play.MirrorAt(14, 5))) + "wait 3\n" + buildMode + getSetup);
			Receiver box = g.receiverInstances[0].GetComponent<Receiver>();
			// The lit receiver now has the hint vector right. Its entry in boardString carries
			// that vector's string between the & and the ? of the typed entry.
			Assert.Equal(Vector3.right, box.hintVector);
			Assert.Contains("R/10-5&" + box.GetHintVectorString() + "?0|0;", g.boardString);
			// The text field's value, read between the first pair of double quotes of its
			// GUI.controls line, must equal boardString.
			Assert.Equal(g.boardString, GUI.controls.First(c => c.StartsWith("textfield")).Split('"')[1]);
			string written = g.boardString;
			// Loading the original board and then the written one gives the same pieces and
			// restores the recorded hint.
			play.Input(textField + "type " + board + "\nwait 0.1\n" + textField + "type " + written + "\nwait 0.1");
			Assert.Equal("MirrorTurnable14,5,0 R10,5,0 L6,5", Pieces(g));
			Assert.Equal(Vector3.right, g.receiverInstances[0].GetComponent<Receiver>().hintVector);
		}
	}

	[Fact]
	public void KeyOneSavesAScreenshotOnlyWhereItsFolderExists() {
		// The working directory moves to a fresh temporary folder. The finally block restores it
		// and deletes that folder even when an assert fails.
		string before = Directory.GetCurrentDirectory();
		string here = Directory.CreateTempSubdirectory().FullName;
		try {
			Directory.SetCurrentDirectory(here);
			using (Play play = Editor()) {
				// Key 1 in build mode prints the screenshot error while c:/tmp is missing. Once
				// that folder exists, the same key writes test.png into it.
				play.Input(buildMode + "key 1\nwait 0.1");
				Assert.Contains(play.printed, l => l.StartsWith("error: cannot save the screenshot"));
				Directory.CreateDirectory("c:/tmp");
				play.Input("key 1\nwait 0.1");
				Assert.True(File.Exists("c:/tmp/test.png"));
			}
		} finally {
			Directory.SetCurrentDirectory(before);
			Directory.Delete(here, true);
		}
	}

	[Fact]
	public void PhotoSceneShowsTheNextPieceOnEachUpArrowInALoop() {
		using (Play play = new Play()) {
			play.Start(Scenes.Photo, RuntimePlatform.WindowsEditor).Input("wait 0.1");
			string[] names = { "Mirror", "MirrorMoveable", "MirrorTurnable", "Pillar", "Receiver", "Laser", "LaserYellow", "ReceiverYellow", "Obstacle" };
			// The loop runs names.Length + 1 times, so after the last UpArrow the check expects
			// the first name again and the cycle must wrap. Each check requires that exactly one
			// of the names is found.
			for (int i = 0; i <= names.Length; i++) {
				Assert.Equal(new string[] { names[i % names.Length] }, names.Where(n => GameObject.Find(n) != null));
				play.Input("key UpArrow");
			}
		}
	}
}
