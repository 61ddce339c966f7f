/*
 * Plays levels through scripted input and checks what the beam does. Each test opens a level and
 * closes its tutorial, then drags from a laser's foot to a tile and waits. It then reads the
 * running game from Play.game, the printed lines and the saved preferences. Each Play sits in a
 * using block, so it is disposed when the test ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J9 aim a laser at a mirror, then from mirror to mirror; J10 win a level and go on.
public class BeamTests {

	[Fact]
	public void LaserAimedAtMirrorShootsThroughTheLightBox() {
		using (Play play = Play.Level(0).CloseTutorial()) {
			Game g = Play.game;
			// The foot's rotation is kept so the test can show that the drag turned the laser.
			Quaternion before = g.laserInstances[0].foot.rotation;
			play.Input(Play.Drag(Play.Pixel(g.laserInstances[0].foot.gameObject), Play.Pixel(Play.MirrorAt(14, 5))) + "wait 2");
			Assert.NotEqual(before, g.laserInstances[0].foot.rotation);
			// Mirror 14,5 now records laser 0 in its first slot. The level's receiver object goes
			// inactive, and the explode sound is printed.
			Assert.Equal(0, g.tileInstances[14, 5].GetMirror().laserIDs[0]);
			Assert.False(g.receiverInstances[0].active);
			Assert.Contains("sound: explode", play.printed);
			LineRenderer beam = g.laserInstances[0].foot.GetComponentInChildren<LineRenderer>();
			// The lit beam has just two points, and the second is the mirror's plane aim point, so
			// the line stops on the mirror.
			Assert.Equal(2, beam.positions.Count);
			Assert.Equal(g.tileInstances[14, 5].GetMirror().GetMirrorPlaneAimPoint(), beam.positions[1]);
		}
	}

	[Fact]
	public void LitMirrorAimedAtMirrorCarriesTheBeamOn() {
		using (Play play = Play.Level(2).CloseTutorial()) {
			Game g = Play.game;
			play.Input(Play.Drag(Play.Pixel(g.laserInstances[0].foot.gameObject), Play.Pixel(Play.MirrorAt(4, 5))) + "wait 2");
			// One mirror lit leaves receiverActual at 1. Dragging from that mirror to the one at
			// 13,2 passes laser 0 on, brings the count to 0 and gives the line a third point.
			Assert.Equal(1, g.receiverActual);
			play.Input(Play.Drag(Play.Pixel(Play.MirrorAt(4, 5)), Play.Pixel(Play.MirrorAt(13, 2))) + "wait 2");
			Assert.Equal(0, g.tileInstances[13, 2].GetMirror().laserIDs[0]);
			Assert.Equal(0, g.receiverActual);
			Assert.Equal(3, g.laserInstances[0].foot.GetComponentInChildren<LineRenderer>().positions.Count);
		}
	}

	[Fact]
	public void LaserAimedAtAnEmptyTileConnectsNothing() {
		using (Play play = Play.Level(0).CloseTutorial()) {
			Game g = Play.game;
			// Tile 10,3 has no mirror, so the laser keeps reference 0, mirror 14,5 keeps -1 in its
			// first slot, and the receiver stays active.
			play.Input(Play.Drag(Play.Pixel(g.laserInstances[0].foot.gameObject), Play.Pixel(10, 3)) + "wait 2");
			Assert.Equal(0, g.laserInstances[0].currentMirrorReferenceID);
			Assert.Equal(-1, g.tileInstances[14, 5].GetMirror().laserIDs[0]);
			Assert.True(g.receiverInstances[0].active);
		}
	}

	[Fact]
	public void WinningShowsTheStarsUnlocksTheNextLevelAndGoesOn() {
		using (Play play = Play.Level(0).CloseTutorial()) {
			Game g = Play.game;
			play.Input(Play.Drag(Play.Pixel(g.laserInstances[0].foot.gameObject), Play.Pixel(Play.MirrorAt(14, 5))) + "wait 5");
			// The longer wait of 5 seconds lets the win dialog appear. Its text must be dialog 25,
			// and the stars shown must match the rating cast to int.
			Assert.Equal(Play.state.GetDialog(25), Play.DialogPart<GUIText>("DialogText").text);
			Assert.Equal((int)g.CalculateRating(), Play.Stars());
			Assert.Contains("\"Level1\": 1", play.Prefs());
			Assert.Contains("\"LastLevelPlayed\": 1", play.Prefs());
			// The preferences already hold Level1 as 1 and LastLevelPlayed as 1. The forward
			// button then moves to level index 1, which is labelled "2" and whose board has two
			// receivers.
			play.Input(Play.Tap(Play.DialogPart<GUITexture>("ForwardButton")) + "wait 1");
			Assert.Equal(1, Play.state.level);
			Assert.Equal("2", Play.Find<GUIText>("Level").text);
			Assert.Equal(2, g.receiverActual);
		}
	}
}
