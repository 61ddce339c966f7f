/*
 * Plays whole levels through the Play harness. Each test opens a level, usually closes its
 * tutorial, and feeds a script of touch commands and waits. It then checks the Game board, GUI
 * labels, printed log lines and the saved prefs. A script is text: newline-separated commands such
 * as "down", "move", "up", "cancel", "tap", "wait" and "suspend". The wait after each gesture lets
 * drops, beams and dialogs finish before anything is read. Play.game and Play.state are static, so
 * they are read inside the using block, while the level is still loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J11 to J18, and the rest of J10: playing a level.
public class PlayingTests {

	/// <summary>
	/// Builds a drag from the named item's stock button to a screen point; callers append a wait so
	/// the drop completes before the board is checked.
	/// </summary>
	static string Stock(string item, Vector2 to) { return Play.Drag(Play.Stock(item), to); }

	/// <summary>
	/// Reads the stock counter for an item; the object name is "AddItemCount" plus the item, so the
	/// item name must match the stock name exactly.
	/// </summary>
	static string Count(string item) { return Play.Find<GUIText>("AddItemCount" + item).text; }

	/// <summary>
	/// Reads the body text of whichever dialog is open.
	/// </summary>
	static string Text() { return Play.DialogPart<GUIText>("DialogText").text; }

	/// <summary>
	/// Finds a texture inside the open dialog, so its buttons can be tapped.
	/// </summary>
	static GUITexture BoxPart(string name) { return Play.DialogPart<GUITexture>(name); }

	[Fact]
	public void MirrorFromStockIsPlacedMovedAndPutBack() {
		using (Play play = Play.Level(3).CloseTutorial()) {
			Game g = Play.game;
			// One mirror from stock takes tile 6,1 and the counter then reads 1.
			play.Input(Stock("Mirror180", Play.Pixel(6, 1)) + "wait 0.5");
			Mirror placed = g.tileInstances[6, 1].GetMirror();
			Assert.NotNull(placed);
			Assert.Equal("1", Count("Mirror180"));
			// Dragging the placed mirror's foot moves that same object, and its old tile is left
			// empty at level 0.
			play.Input(Play.Drag(Play.Pixel(placed.foot.gameObject), Play.Pixel(8, 1)) + "wait 0.5");
			Assert.Same(placed, g.tileInstances[8, 1].GetMirror());
			Assert.True(g.tileInstances[6, 1].IsEmpty(0));
			// Swapping "up" for "cancel" ends the touch as a cancelled touch; the mirror still
			// lands on 12,1, so a cancel drops like a release.
			play.Input(Play.Drag(Play.Pixel(placed.foot.gameObject), Play.Pixel(12, 1)).Replace("up", "cancel") + "wait 0.5");
			Assert.Same(placed, g.tileInstances[12, 1].GetMirror());
			// A stock mirror dropped at screen point 1200,650 does not land, so the count stays 1
			// and the offboard index keeps one Mirror180.
			play.Input(Stock("Mirror180", new Vector2(1200, 650)) + "wait 0.5");
			Assert.Equal("1", Count("Mirror180"));
			Assert.Equal(1, g.offboardIndexMirror180.length);
		}
	}

	[Fact]
	public void MirrorDroppedOnAPillarStandsOnTop() {
		using (Play play = Play.Level(6).CloseTutorial()) {
			Game g = Play.game;
			// A Pillar2 from stock stands at level 1 on tile 8,1.
			play.Input(Stock("Pillar2", Play.Pixel(8, 1)) + "wait 0.5");
			Pillar pillar = g.tileInstances[8, 1].GetPillar();
			Assert.Equal(1, pillar.level);
			play.Input(Stock("Mirror180", Play.Pixel(pillar.gameObject)) + "wait 0.5");
			Mirror mirror = g.tileInstances[8, 1].GetMirror();
			// A mirror dropped on the pillar's body sits one level higher; its expected foot
			// height is 1.5 plus 2 per level, 1.5 + 2*2 = 5.5 for level 2.
			Assert.Equal(2, mirror.level);
			Assert.Equal(1.5f + 2 * 2, mirror.foot.position.y);
			Assert.Equal(new Vector3(-1.85f, 0, -6.4086f), new Vector3(mirror.foot.position.x, 0, mirror.foot.position.z));
		}
	}

	[Fact]
	public void YellowBeamCrossesThroughTheRedChainsBlueMirror() {
		using (Play play = Play.Level(14).CloseTutorial()) {
			Game g = Play.game;
			// Laser 0 is aimed at the mirror on 10,7, and that mirror is then aimed at 14,3; each
			// drag waits for its beam to finish.
			play.Input(Play.Drag(Play.Pixel(g.laserInstances[0].foot.gameObject), Play.Pixel(Play.MirrorAt(10, 7))) + "wait 2.5");
			play.Input(Play.Drag(Play.Pixel(Play.MirrorAt(10, 7)), Play.Pixel(Play.MirrorAt(14, 3))) + "wait 2.5");
			Assert.Equal(1, g.receiverActual);
			play.Input(Play.Drag(Play.Pixel(g.laserInstances[1].foot.gameObject), Play.Pixel(Play.MirrorAt(10, 7))) + "wait 4");
			// Once laser 1 is aimed at the same mirror, it carries both beams in arrival order, 0
			// then 1, and -1 fills the unused slots of its five.
			Assert.Equal(new int[] { 0, 1, -1, -1, -1 }, g.tileInstances[10, 7].GetMirror().laserIDs);
			Assert.Equal(0, g.receiverActual);
			// Beam 1 carries on from the shared mirror to the mirror on 4,5.
			Assert.Equal(1, g.tileInstances[4, 5].GetMirror().laserIDs[0]);
		}
	}

	[Fact]
	public void UndoTakesBackTheShotRestoresTheBoxAndMovesAPieceOffIt() {
		using (Play play = Play.Level(3).CloseTutorial()) {
			Game g = Play.game;
			GUITexture undo = Play.Find<GUITexture>("UndoContinueButton");
			play.Input(Stock("Mirror180", Play.Pixel(6, 1)) + "wait 0.5");
			// The shot through 6,1 leaves receiver 0 inactive, and it enables the undo button at
			// alpha 0.5.
			play.Input(Play.Drag(Play.Pixel(g.laserInstances[0].foot.gameObject), Play.Pixel(Play.MirrorAt(6, 1))) + "wait 2.5");
			Assert.False(g.receiverInstances[0].active);
			Assert.Equal(0.5f, undo.color.a);
			// A second stock mirror is put on 8,3, which was free after the shot, so undo must
			// find it a new place.
			play.Input(Stock("Mirror180", Play.Pixel(8, 3)) + "wait 0.5");
			Mirror onBox = g.tileInstances[8, 3].GetMirror();
			float rating = g.CalculateRating();
			play.Input(Play.Tap(undo) + "wait 1");
			// Undo brings receiver 0 back and refills 8,3, and the mirror that stood there is
			// moved to another tile.
			Assert.True(g.receiverInstances[0].active);
			Assert.False(g.tileInstances[8, 3].IsEmpty(0));
			Assert.False(onBox.tileX == 8 && onBox.tileZ == 3);
			// The laser is back at reference 0, its line has a single point, and the mirror on 6,1
			// has no beam.
			Assert.Equal(0, g.laserInstances[0].currentMirrorReferenceID);
			Assert.Single(g.laserInstances[0].foot.GetComponentInChildren<LineRenderer>().positions);
			Assert.Equal(-1, g.tileInstances[6, 1].GetMirror().laserIDs[0]);
			// With nothing left to undo the button fades to alpha 0.1, and the undo lowers the
			// rating.
			Assert.Equal(0.1f, undo.color.a);
			Assert.True(g.CalculateRating() < rating);
		}
	}

	[Fact]
	public void HintBoxOffersThePurchaseThenSpendsAPointAndKnowsAWonLevel() {
		using (Play play = Play.Level(0).CloseTutorial()) {
			Game g = Play.game;
			GUITexture hint = Play.Find<GUITexture>("HintButton");
			// With no hint points, the hint button opens dialog 28.
			play.Input(Play.Tap(hint) + "wait 0.5");
			Assert.Equal(Play.state.GetDialog(28), Text());
			// Tapping the dialog image asks for product 1, which shows as a printed buyProduct(1)
			// line; the points stay 0.
			play.Input(Play.Tap(BoxPart("DialogImage")) + "wait 0.5");
			Assert.Contains(play.printed, l => l.EndsWith(".buyProduct(1)"));
			Assert.Equal(0, Play.state.GetHintPoints());

			// Once product1 counts as acquired, the hint dialog shows 10 points, and going forward
			// spends one, so the prefs hold 9.
			Play.state.SwitchToProductAcquiredBySend("product1");
			play.Input(Play.Tap(hint) + "wait 0.5");
			Assert.Equal("10", Play.DialogPart<GUIText>("DialogHintText").text);
			play.Input(Play.Tap(BoxPart("ForwardButton")) + "wait 0.5");
			Receiver receiver = g.receiverInstances[0].GetComponent<Receiver>();
			Assert.True(receiver.hasShownHint);
			Assert.NotNull(receiver.hintObject);
			Assert.Contains("\"HintPoints\": 9", play.Prefs());

			// Winning level 0 takes a shot at the mirror on 14,5; the tap at 640,400 closes the
			// win dialog, and after that the hint button gives dialog 29.
			play.Input(Play.Drag(Play.Pixel(g.laserInstances[0].foot.gameObject), Play.Pixel(Play.MirrorAt(14, 5))) + "wait 5\ntap 640 400\nwait 1");
			play.Input(Play.Tap(hint) + "wait 0.5");
			Assert.Equal(Play.state.GetDialog(29), Text());
		}
	}

	[Fact]
	public void HelpReopensTheTutorialAtTheLastPageAndPagesBack() {
		using (Play play = Play.Level(3).CloseTutorial()) {
			// Help reopens level 3's tutorial at dialog 8, and its back and forward buttons step
			// one page each way.
			play.Input(Play.Tap(Play.Find<GUITexture>("HelpButton")) + "wait 0.5");
			Assert.Equal(Play.state.GetDialog(8), Text());
			play.Input(Play.Tap(BoxPart("BackButton")) + "wait 0.5");
			Assert.Equal(Play.state.GetDialog(7), Text());
			play.Input(Play.Tap(BoxPart("ForwardButton")) + "wait 0.5");
			Assert.Equal(Play.state.GetDialog(8), Text());
		}
	}

	[Fact]
	public void FingerDragOrbitsAndTiltsAndTwoFingersZoomIn() {
		using (Play play = Play.Level(3).CloseTutorial()) {
			Transform camera = Camera.main.transform;
			Vector3 start = camera.position;
			// A 40-pixel sideways drag orbits the camera and changes its x.
			play.Input(Play.Drag(new Vector2(300, 600), new Vector2(340, 600)) + "wait 1");
			Assert.NotEqual(start.x, camera.position.x);
			float height = camera.position.y;
			// Dragging up, from y 600 to y 570, tilts the camera higher.
			play.Input(Play.Drag(new Vector2(300, 600), new Vector2(300, 570)) + "wait 1");
			Assert.True(camera.position.y > height);
			float distance = camera.position.magnitude;
			// The third field of each command is the finger index; two fingers spread from 200 to
			// 300 pixels apart bring the camera nearer the origin.
			play.Input("down 500 600 0\ndown 700 600 1\nmove 450 600 0\nmove 750 600 1\nup 450 600 0\nup 750 600 1\nwait 0.5");
			Assert.True(camera.position.magnitude < distance);
		}
	}

	[Fact]
	public void JoystickAndZoomSliderSteerAndHideTheHintHand() {
		// The prefs unlock level 1 and set steeringMethod to 1; starting scene 1 and tapping Play
		// opens the level with the joystick and zoom slider.
		using (Play play = new Play("{\"LastLevelPlayed\": 1, \"Level1\": 1, \"steeringMethod\": 1}")) {
			play.Start(1).Input(Play.Tap(Play.Find<GUITexture>("PlayButton")) + "wait 1").CloseTutorial();
			Transform camera = Camera.main.transform;
			Assert.NotNull(GameObject.Find("HintHand2D"));
			Vector3 start = camera.position;
			Rect joystick = Play.Find<GUITexture>("JoystickForeground").ScreenRect();
			// The knob is pressed at the joystick's centre, taken from its screen rect, and held
			// 20,10 pixels off it for half a second.
			Vector2 knob = new Vector2(joystick.x + joystick.width / 2, joystick.y + joystick.height / 2);
			play.Input("down " + knob.x + " " + knob.y + "\nmove " + (knob.x + 20) + " " + (knob.y + 10) + "\nwait 0.5\nup " + knob.x + " " + knob.y + "\nwait 0.2");
			Assert.NotEqual(start, camera.position);
			// Using the joystick moves the camera and removes the HintHand2D object.
			Assert.Null(GameObject.Find("HintHand2D"));
			float distance = camera.position.magnitude;
			Rect zoom = Play.Find<GUITexture>("ZoomForeground").ScreenRect();
			Vector2 slider = new Vector2(zoom.x + zoom.width / 2, zoom.y + zoom.height / 2);
			// Dragging the zoom slider 40 pixels brings the camera nearer the origin.
			play.Input(Play.Drag(slider, slider + new Vector2(0, 40)));
			Assert.True(camera.position.magnitude < distance);
		}
	}

	[Fact]
	public void PauseSavesTheBoardAndPlayingAgainRestoresIt() {
		using (Play play = Play.Level(3).CloseTutorial()) {
			play.Input(Stock("Mirror180", Play.Pixel(6, 1)) + "wait 0.5");
			// Pause writes the level number and the board text to the prefs, then returns to level
			// select.
			play.Input(Play.Tap(Play.Find<GUITexture>("PauseButton")) + "wait 0.5");
			Assert.Contains("\"PausedLevel\": 3", play.Prefs());
			Assert.Contains("T/6-1=1|0", play.Prefs());
			Assert.Equal("levelselect", Play.state.gameMode);
			Assert.NotNull(GameObject.Find("Levels"));
			// Playing again restores the placed mirror on 6,1, and the stock count still reads 1.
			play.Input(Play.Tap(Play.Find<GUITexture>("PlayButton")) + "wait 1").CloseTutorial();
			Assert.Equal(6, Play.game.tileInstances[6, 1].GetMirror().tileX);
			Assert.Equal("1", Count("Mirror180"));
		}
	}

	[Fact]
	public void GoingToTheBackgroundSavesTheBoard() {
		using (Play play = Play.Level(3).CloseTutorial()) {
			// The "suspend" command sends the app to the background, which saves the same board
			// entries as pause.
			play.Input(Stock("Mirror180", Play.Pixel(6, 1)) + "wait 0.5\nsuspend");
			Assert.Contains("\"PausedLevel\": 3", play.Prefs());
			Assert.Contains("T/6-1=1|0", play.Prefs());
		}
	}

	[Theory]
	[InlineData(SystemLanguage.German, "Willkommen zu")]
	[InlineData(SystemLanguage.Catalan, "¡Bienvenido")]
	[InlineData(SystemLanguage.Dutch, "Welcome to")]
	public void PhoneLanguagePicksTheTutorialTexts(SystemLanguage language, string start) {
		// Only the phone language is set here, and the tutorial stays open; as the data shows,
		// Catalan gets the Spanish text and Dutch the English one.
		using (Play play = Play.Level(0, language)) {
			Assert.StartsWith(start, Text());
		}
	}

	[Fact]
	public void ContinueButtonAfterAWinPlaysTheNextLevel() {
		using (Play play = Play.Level(0).CloseTutorial()) {
			Game g = Play.game;
			// Winning and closing the win dialog leaves the game in play mode on level 0.
			play.Input(Play.Drag(Play.Pixel(g.laserInstances[0].foot.gameObject), Play.Pixel(Play.MirrorAt(14, 5))) + "wait 5\ntap 640 400\nwait 1");
			Assert.Equal("play", Play.state.gameMode);
			Assert.Equal(0, Play.state.level);
			// After a win the undo button acts as continue and loads level 1, which its label
			// shows as "2".
			play.Input(Play.Tap(Play.Find<GUITexture>("UndoContinueButton")) + "wait 0.5");
			Assert.Equal(1, Play.state.level);
			Assert.Equal("2", Play.Find<GUIText>("Level").text);
		}
	}

	[Fact]
	public void WinningTheLastLevelLeadsToTheCredits() {
		string board = "T/14-5=1|0$0*270;R/10-5&1,0,0,?0|0;L/6-5|0$0*90?;";
		// The prefs resume level 44 from a saved board, so tapping Play rebuilds that board
		// without a tutorial.
		using (Play play = new Play("{\"LastLevelPlayed\": 44, \"Level44\": 1, \"PausedLevel\": 44, \"PausedLevelString\": \"" + board + "\"}")) {
			play.Start(1).Input(Play.Tap(Play.Find<GUITexture>("PlayButton")) + "wait 1");
			Game g = Play.game;
			play.Input(Play.Drag(Play.Pixel(g.laserInstances[0].foot.gameObject), Play.Pixel(Play.MirrorAt(14, 5))) + "wait 4");
			Assert.True(g.isGameWon);
			// Going forward from the win dialog of this level loads scene 3, whose headline thanks
			// the player.
			play.Input(Play.Tap(BoxPart("ForwardButton")) + "wait 0.5");
			Assert.Contains("scene: 3", play.printed);
			Assert.Equal("Thank you for playing", Play.Find<GUIText>("Headline").text);
		}
	}
}
