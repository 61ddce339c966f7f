/*
 * Covers app start, level select and level loading. Play takes optional prefs as JSON, and
 * Start(n) loads scene n. Each load adds a "scene: n" line to printed, which the tests search. As
 * the tests use them, scene 0 is the intro, 1 level select, 2 the game and 3 the credits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J1 app start, J3 start a level, J8 load and show a level.
public class StartTests {

	[Fact]
	public void IntroLoadsLevelSelectAfterThreeSecondsAndKeepsOneState() {
		using (Play play = new Play()) {
			// The intro moves on to scene 1 between 2.9 and 3.1 seconds.
			play.Start(0).Input("wait 2.9");
			State state = Play.state;
			Assert.DoesNotContain("scene: 1", play.printed);
			play.Input("wait 0.2");
			Assert.Contains("scene: 1", play.printed);
			// One State clone exists, and it is the one the game uses.
			Assert.Same(state, Assert.Single(Engine.objects, o => o.name == "State(Clone)").GetComponent<State>());
			Assert.Contains("\"startup_Counter\": 1", play.Prefs());
			// Each start of scene 0 adds one to startup_Counter in the prefs.
			play.Start(0);
			Assert.Contains("\"startup_Counter\": 2", play.Prefs());
		}
	}

	[Fact]
	public void PlayButtonAndCentreBoxStartTheCentreLevel() {
		using (Play play = new Play("{\"LastLevelPlayed\": 1, \"Level1\": 1}")) {
			play.Start(1).Input(Play.Tap(Play.Find<GUITexture>("PlayButton")) + "wait 0.1");
			// 0.1 seconds after Play, the loading overlay is fading in, with alpha in 0.1 to 0.49,
			// and scene 2 follows by 0.3 seconds.
			Assert.InRange(Play.Find<GUITexture>("Loading").color.a, 0.1f, 0.49f);
			play.Input("wait 0.2");
			Assert.Contains("scene: 2", play.printed);
			Assert.Equal("2", Play.Find<GUIText>("Level").text);

			// Tapping the board point 0,0,7.5 in level select also starts level 1, but it takes
			// between 0.4 and 0.8 seconds.
			play.Start(1).Input(Play.Tap(Play.Pixel(new Vector3(0, 0, 7.5f))) + "wait 0.4");
			Assert.DoesNotContain("scene: 2", play.printed);
			play.Input("wait 0.4");
			Assert.Contains("scene: 2", play.printed);
			Assert.Equal(1, Play.state.level);
		}
	}

	[Fact]
	public void LockedLevelDoesNotStart() {
		// With only LastLevelPlayed 5 in the prefs, neither Play nor the centre box loads scene 2.
		using (Play play = new Play("{\"LastLevelPlayed\": 5}")) {
			play.Start(1).Input(Play.Tap(Play.Find<GUITexture>("PlayButton")) + Play.Tap(Play.Pixel(new Vector3(0, 0, 7.5f))) + "wait 1");
			Assert.DoesNotContain("scene: 2", play.printed);
			Assert.Equal("levelselect", Play.state.gameMode);
		}
	}

	[Fact]
	public void LevelZeroBuildsTheBoardAndPagesThroughItsTutorial() {
		using (Play play = Play.Level(0)) {
			Game g = Play.game;
			Assert.Equal(91, g.tileInstances.Cast<HexTile>().Count(t => t != null));
			Mesh board = Play.Find<MeshFilter>("HexFieldNew").mesh;
			// The board mesh has 7 vertices and 6 triangles per tile: 91 * 7 = 637 vertices and 91
			// * 18 = 1638 indices.
			Assert.Equal(91 * 7, board.vertices.Length);
			Assert.Equal(91 * 6 * 3, board.triangles.Length);
			Mirror mirror = g.tileInstances[14, 5].GetMirror();
			Assert.Equal(new Vector3(3.7f, 2, 0), mirror.transform.position);
			Assert.Equal(2, g.laserInstances[0].transform.position.y);
			Assert.False(g.tileInstances[10, 5].IsEmpty(0));
			Assert.Equal(2, g.receiverInstances[0].transform.position.y);
			Assert.Equal("1", Play.Find<GUIText>("Level").text);

			GUIText text = Play.DialogPart<GUIText>("DialogText");
			Assert.Equal(Play.state.GetDialog(0), text.text);
			// Each page waits for taps at 640,400; it takes one tap to reach dialog 1 and two more
			// to reach dialog 2, which leaves play mode on with the hint hand shown.
			play.Input("tap 640 400\nwait 0.5");
			Assert.Equal(Play.state.GetDialog(1), text.text);
			play.Input("tap 640 400\nwait 0.5\ntap 640 400\nwait 0.5");
			Assert.Equal(Play.state.GetDialog(2), text.text);
			Assert.Equal("play", Play.state.gameMode);
			Assert.True(GameObject.Find("HintHand").active);
		}
	}

	[Fact]
	public void LevelWithPillarsObstaclesAndStockPutsEachPieceOnItsTile() {
		using (Play play = Play.Level(25)) {
			Game g = Play.game;
			Laser upper = g.laserInstances[1];
			// Laser 1 stands on a pillar at 16,7, at level 1 and height 4.
			Assert.Equal(new int[] { 16, 7, 1 }, new int[] { upper.tileX, upper.tileZ, upper.level });
			Assert.Equal(4, upper.transform.position.y);
			Assert.True(g.tileInstances[16, 7].IsPillar());
			Assert.Equal(8, g.obstacleIndex);
			Assert.False(g.tileInstances[13, 6].IsEmpty(1));
			// Mirror 0 is not active, and the stock labels show 5, 2 and 1 mirrors and 3 Pillar1;
			// an empty label means that item is not in stock.
			Assert.False(g.mirrorInstances[0].active);
			string[] counts = { "Mirror60", "Mirror120", "Mirror180", "Pillar1", "Pillar2", "Pillar3" };
			Assert.Equal(new string[] { "5", "2", "1", "3", "", "" }, counts.Select(c => Play.Find<GUIText>("AddItemCount" + c).text));
			Assert.Equal("26", Play.Find<GUIText>("Level").text);
		}
	}

	[Fact]
	public void GameSceneAloneShowsTheBuiltInLevelAsLevel31() {
		using (Play play = new Play()) {
			// Starting scene 2 directly loads the built-in level, labelled 31, with 14 pieces over
			// all five kinds.
			play.Start(2).Input("wait 0.1");
			Assert.Equal("31", Play.Find<GUIText>("Level").text);
			Assert.Equal(14, Play.game.mirrorIndex + Play.game.laserIndex + Play.game.receiverIndex + Play.game.obstacleIndex + Play.game.pillarIndex);
		}
	}
}
