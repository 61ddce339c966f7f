/*
 * Checks the game's rules one move at a time: a tile's stacking, the undo stack, the star rating,
 * a mirror's turn limit and drops near the board's edge. Its helpers put scripts together from
 * parts. Stock presses on an item's stock button and then runs the given moves. Through turns
 * points into move commands, releasing at the last point and waiting half a second. Shoot drags
 * one object onto another and waits three seconds for the beam. Together they give Stock("X",
 * Through(p)) as a full drop from stock.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the play jobs rest on: a tile's stacking, the undo stack, the rating, a mirror's turn
// limit and the tile under a finger near the board's edge.
public class RuleTests {

	static string Stock(string item, string moves) { return "down " + Play.Stock(item).x + " " + Play.Stock(item).y + "\n" + moves; }

	/// <summary>
	/// Needs at least one point, since it reads points[points.Length - 1]; an empty call would
	/// index -1.
	/// </summary>
	static string Through(params Vector2[] points) {
		string script = "";
		foreach (Vector2 p in points)
			script += "move " + p.x + " " + p.y + "\n";
		Vector2 last = points[points.Length - 1];
		return script + "up " + last.x + " " + last.y + "\nwait 0.5\n";
	}

	static string Shoot(GameObject from, GameObject to) { return Play.Drag(Play.Pixel(from), Play.Pixel(to)) + "wait 3\n"; }

	[Fact]
	public void PillarTileHoldsOneMirrorOnTopAndKeepsThePillarUnderIt() {
		using (Play play = Play.Level(6).CloseTutorial()) {
			Game g = Play.game;
			play.Input(Stock("Pillar2", Through(Play.Pixel(8, 1))));
			HexTile tile = g.tileInstances[8, 1];
			// A pillar fills the levels below its top, and on its own it holds no mirror.
			Assert.True(tile.IsPillar() && tile.IsEmptyAbovePillar() && !tile.IsEmptyBelow(1));
			Assert.Null(tile.GetMirror());
			Pillar pillar = tile.GetPillar();
			play.Input(Stock("Mirror180", Through(Play.Pixel(pillar.gameObject))));
			Assert.True(tile.IsMirrorAbovePillar() && tile.IsMirrorOrLaserAbovePillar() && !tile.IsEmptyAbovePillar());
			Assert.Equal(2, tile.GetMirror().level);
			// A mirror on a pillar is at level 2 and can be looked up at that level.
			Assert.Same(tile.GetMirror(), tile.GetMirror(2));
			// The pillar can't be taken from under the mirror.
			play.Input(Play.Drag(Play.Pixel(pillar.gameObject), Play.Pixel(12, 3)) + "wait 0.5");
			Assert.Same(pillar, tile.GetPillar());
			Assert.True(g.tileInstances[12, 3].IsEmpty(0));
		}
	}

	[Fact]
	public void EachUndoTakesBackOnlyTheLastShotWithTheBoxesItDestroyed() {
		using (Play play = Play.Level(12).CloseTutorial()) {
			Game g = Play.game;
			GUITexture undo = Play.Find<GUITexture>("UndoContinueButton");
			// Two Mirror60s go on 8,5 and 8,3, and each laser is then shot at one of them.
			play.Input(Stock("Mirror60", Through(Play.Pixel(8, 5))) + Stock("Mirror60", Through(Play.Pixel(8, 3))));
			GameObject first = Play.MirrorAt(8, 5), second = Play.MirrorAt(8, 3);
			play.Input(Shoot(g.laserInstances[0].foot.gameObject, first) + Shoot(g.laserInstances[1].foot.gameObject, second));
			Assert.Equal(2, g.receiverActual);
			// The first undo takes back only laser 1's shot: laser 0 stays at reference 1,
			// receiverActual stays 2 and undoCount becomes 1.
			play.Input(Play.Tap(undo) + "wait 1");
			Assert.Equal(0, g.laserInstances[1].currentMirrorReferenceID);
			Assert.Equal(1, g.laserInstances[0].currentMirrorReferenceID);
			Assert.Equal(2, g.receiverActual);
			Assert.Equal(1, g.undoCount);
			// The second undo takes back laser 0's shot, raises receiverActual to 4 and leaves
			// nothing to undo, so the button dims to 0.1.
			play.Input(Play.Tap(undo) + "wait 1");
			Assert.Equal(0, g.laserInstances[0].currentMirrorReferenceID);
			Assert.Equal(4, g.receiverActual);
			Assert.Equal(2, g.undoCount);
			Assert.Equal(0.1f, undo.color.a);
			// A shot into the obstacle blows up and takes back the boxes it passed.
			play.Input(Play.Drag(Play.Pixel(first), Play.Pixel(12, 5)) + "wait 0.5");
			// The first mirror has been moved to 12,5, and shooting at it plays beamExplode,
			// leaving the laser at reference 0 and receiverActual at 4.
			play.Input(Shoot(g.laserInstances[0].foot.gameObject, first));
			Assert.Contains("sound: beamExplode", play.printed);
			Assert.Equal(0, g.laserInstances[0].currentMirrorReferenceID);
			Assert.Equal(4, g.receiverActual);
		}
	}

	[Theory]
	[InlineData(0, 5)]
	[InlineData(1, 4)]
	[InlineData(5, 1)]
	public void EachUndoCostsAStarDownToOne(int undos, int stars) {
		using (Play play = Play.Level(2).CloseTutorial()) {
			Game g = Play.game;
			GUITexture undo = Play.Find<GUITexture>("UndoContinueButton");
			// Each round shoots and then undoes; with 0, 1 or 5 undos the winning shots then score
			// 5, 4 or 1 stars.
			for (int i = 0; i < undos; i++)
				play.Input(Shoot(g.laserInstances[0].foot.gameObject, Play.MirrorAt(4, 5)) + Play.Tap(undo) + "wait 0.5");
			play.Input(Shoot(g.laserInstances[0].foot.gameObject, Play.MirrorAt(4, 5)) + Shoot(Play.MirrorAt(4, 5), Play.MirrorAt(13, 2)) + "wait 3");
			// The rating, truncated to an int, must match the stars the game shows.
			Assert.Equal(stars, (int)g.CalculateRating());
			Assert.Equal(stars, Play.Stars());
		}
	}

	[Fact]
	public void SixtyDegreeMirrorRefusesAQuarterTurnAndTakesThirty() {
		using (Play play = Play.Level(12).CloseTutorial()) {
			Game g = Play.game;
			play.Input(Stock("Mirror60", Through(Play.Pixel(8, 5))));
			Mirror first = g.tileInstances[8, 5].GetMirror();
			play.Input(Shoot(g.laserInstances[0].foot.gameObject, first.foot.gameObject));
			Assert.Equal(0, first.laserIDs[0]);
			play.Input(Stock("Mirror60", Through(Play.Pixel(8, 3))));
			Mirror second = g.tileInstances[8, 3].GetMirror();
			// The log is cleared so the refused-sound check sees only this turn.
			play.printed.Clear();
			play.Input(Play.Drag(Play.Pixel(first.foot.gameObject), Play.Pixel(second.foot.gameObject)) + "wait 0.6");
			// Aiming the first mirror at the second needs more turn than a Mirror60 allows, which
			// its Angle children flag as turning too far.
			Assert.Contains(first.foot.GetComponentsInChildren<Angle>(), a => a.isTurnTooFar);
			play.Input("wait 2");
			Assert.Equal(-1, second.laserIDs[0]);
			Assert.Contains("sound: refused", play.printed);
			// With the second mirror moved to 5,4, the same shot is taken.
			play.Input(Play.Drag(Play.Pixel(second.foot.gameObject), Play.Pixel(5, 4)) + "wait 0.5");
			play.Input(Shoot(first.foot.gameObject, second.foot.gameObject));
			Assert.Equal(0, second.laserIDs[0]);
		}
	}

	[Fact]
	public void EdgeTilesTakeADropWithinReachAndNothingBeyond() {
		using (Play play = Play.Level(3).CloseTutorial()) {
			Game g = Play.game;
			Vector2 offRight = new Vector2(1275, 795);
			// The drag starts beside the right edge at 1275,795 and goes down the edge; dropped at
			// world x 10.4 the mirror lands on no tile, and the offboard index rises to 2.
			play.Input(Stock("Mirror180", Through(offRight, new Vector2(1275, 400), Play.Pixel(new Vector3(10.4f, 0, 0)))));
			Assert.Equal(2, g.offboardIndexMirror180.length);
			// At world x 10 the drop lands on edge tile 20,5.
			play.Input(Stock("Mirror180", Through(offRight, new Vector2(1275, 400), Play.Pixel(new Vector3(10, 0, 0)))));
			Mirror mirror = g.tileInstances[20, 5].GetMirror();
			Assert.NotNull(mirror);
			// World x -10 reaches the opposite edge tile, 0,5, and the point -0.925,-8.8 reaches
			// tile 9,0.
			play.Input(Play.Drag(Play.Pixel(mirror.foot.gameObject), Play.Pixel(new Vector3(-10, 0, 0))) + "wait 0.5");
			Assert.Equal(new int[] { 0, 5 }, new int[] { mirror.tileX, mirror.tileZ });
			play.Input(Play.Drag(Play.Pixel(mirror.foot.gameObject), Play.Pixel(new Vector3(-0.925f, 0, -8.8f))) + "wait 0.5");
			Assert.Equal(new int[] { 9, 0 }, new int[] { mirror.tileX, mirror.tileZ });
		}
	}
}
