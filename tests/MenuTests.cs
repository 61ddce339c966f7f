/*
 * Runs the level-select menu (scene 1), the credits and the HUD of scene 2 through scripted
 * pointer input, then checks what is shown, printed and saved. Each test builds a Play, seeded
 * with a preferences JSON string when needed, starts a scene and feeds it text commands such as
 * down, move, up, tap and wait. The asserts read objects from Engine.objects or by name, the
 * printed lines and the preferences JSON from Prefs. Starting a scene again in the same Play runs
 * it with the preferences saved so far, and the settings test relies on that.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J2 the carousel, J4 settings, J5 about and credits, J6 buying, J7 quit, J21 the HUD's fit.
public class MenuTests {

	/// <summary>
	/// Levels 1 to 5 are won and level 5 was played last, so the carousel opens with centerPosition
	/// 5.
	/// </summary>
	const string fiveLevelsWon = "{\"LastLevelPlayed\": 5, \"Level1\": 1, \"Level2\": 1, \"Level3\": 1, \"Level4\": 1, \"Level5\": 1}";

	/// <summary>
	/// dx must be a nonzero multiple of 10, or x never reaches the loop's end value. For dx = -100
	/// the step is -10: the pointer goes down at 800, moves through 790 to 700 in ten moves, goes
	/// up at 700 and waits 2 seconds.
	/// </summary>
	static string Swipe(int dx) {
		string script = "down 800 400\n";
		for (int x = 800 + dx / 10; x != 800 + dx + dx / 10; x += dx / 10)
			script += "move " + x + " 400\n";
		return script + "up " + (800 + dx) + " 400\nwait 2\n";
	}

	/// <summary>
	/// Maps each cloned level box's shown number to the box. Two boxes with the same number would
	/// make ToDictionary throw.
	/// </summary>
	static Dictionary<string, GameObject> Boxes() {
		return Engine.objects.Where(o => o.name == "LevelBox(Clone)").ToDictionary(o => o.transform.Find("LevelNumber").GetComponent<TextMesh>().text);
	}

	static string Texture(string button) { return Play.Find<GUITexture>(button).texture.name; }

	/// <summary>
	/// The null-conditional gives null when Play.Find finds no note, which the settings test
	/// expects once the note has faded.
	/// </summary>
	static string Note() { return Play.Find<GUIText>("Note(Clone)")?.text; }

	[Fact]
	public void CarouselShowsTheLevelsAroundTheLastPlayedAndSnapsAfterASwipe() {
		using (Play play = new Play(fiveLevelsWon)) {
			play.Start(1).Input("wait 0.1");
			Levels levels = Play.Find<Levels>("Levels");
			// A box's label is centerPosition plus one. With centre 5, the seven boxes built run
			// from 3 to 9 around box 6.
			Assert.Equal(5, levels.centerPosition);
			Dictionary<string, GameObject> boxes = Boxes();
			Assert.Equal(new string[] { "3", "4", "5", "6", "7", "8", "9" }, boxes.Keys.OrderBy(k => int.Parse(k)));
			Assert.Equal("Jakarta", boxes["7"].transform.Find("LevelName").GetComponent<TextMesh>().text);
			// The boxes are ordered by number so the materials pair with 3 to 9. Boxes 3 to 6, up
			// to one past the five won levels, are active, and the rest are inactive.
			Assert.Equal(new string[] { "levelActive", "levelActive", "levelActive", "levelActive", "levelInactive", "levelInactive", "levelInactive" }, boxes.OrderBy(b => int.Parse(b.Key)).Select(b => b.Value.renderer.material.name));

			// A leftward swipe of 100 pixels moves one step on to centre 6 and prints a tick. It
			// snaps box 7 to x 0 within two decimals.
			play.Input(Swipe(-100));
			Assert.Equal(6, levels.centerPosition);
			Assert.Contains("sound: tick", play.printed);
			Assert.Equal(0, Boxes()["7"].transform.position.x, 2);
			// On box 7, a level beyond the first one not yet won, the play button fades to alpha
			// 0.15. Swiping back to 6 restores 0.5.
			Assert.Equal(0.15f, Play.Find<GUITexture>("PlayButton").color.a, 2);
			play.Input(Swipe(100));
			Assert.Equal(5, levels.centerPosition);
			Assert.Equal(0.5f, Play.Find<GUITexture>("PlayButton").color.a, 2);
		}
	}

	/// <summary>
	/// With empty preferences the carousel starts at 0, and rightward swipes cannot go below it.
	/// With level 44 saved it starts at 44, and leftward swipes cannot pass it.
	/// </summary>
	[Theory]
	[InlineData("{}", 100, 0)]
	[InlineData("{\"LastLevelPlayed\": 44, \"Level44\": 1}", -100, 44)]
	public void CarouselStopsAtTheFirstAndTheLastLevel(string prefs, int swipe, int centre) {
		using (Play play = new Play(prefs)) {
			// Two full swipes push against the end before the flick.
			play.Start(1).Input("wait 0.1\n" + Swipe(swipe) + Swipe(swipe));
			// A flick whose doubled move is more than half a step in one frame.
			play.Input("down 640 400\nmove " + (640 + 2 * swipe) + " 400\nup " + (640 + 2 * swipe) + " 400\nwait 2");
			Assert.Equal(centre, Play.Find<Levels>("Levels").centerPosition);
			// The end level's box, labelled centre plus one (box "45" for 44), still sits at x 0.
			Assert.Equal(0, Boxes()[(centre + 1).ToString()].transform.position.x, 2);
		}
	}

	[Fact]
	public void SettingButtonsSwitchSaveAndShowTheirNotes() {
		using (Play play = new Play()) {
			// Tapping sound off also turns music off and prints a music stop, and the sound note
			// appears. The note is gone within three seconds.
			play.Start(1).Input("wait 0.1" + "\n" + Play.Tap(Play.Find<GUITexture>("SoundButton")));
			Assert.Equal("soundOff", Texture("SoundButton"));
			Assert.Equal("musicOff", Texture("MusicButton"));
			Assert.Equal("Sound off", Note());
			Assert.Contains("music: stop", play.printed);
			play.Input("wait 3");
			Assert.Null(Note());
			// Joystick steering turns the finger button off. All three settings reach the
			// preferences as 0, 0 and 1.
			play.Input(Play.Tap(Play.Find<GUITexture>("JoystickSteeringButton")));
			Assert.Equal("Joystick steering", Note());
			Assert.Equal("fingerOff", Texture("FingerSteeringButton"));
			Assert.Contains("\"isSoundOn\": 0", play.Prefs());
			Assert.Contains("\"isMusicOn\": 0", play.Prefs());
			Assert.Contains("\"steeringMethod\": 1", play.Prefs());

			// Starting again with the saved preferences keeps sound off, the theme silent and the
			// joystick chosen. Once music is tapped on, the next start plays the theme.
			play.Start(1).Input("wait 0.1");
			Assert.DoesNotContain("music: theme", play.printed);
			Assert.Equal("soundOff", Texture("SoundButton"));
			Assert.Equal("joystickOn", Texture("JoystickSteeringButton"));
			play.Input(Play.Tap(Play.Find<GUITexture>("MusicButton")));
			Assert.Equal("Music on", Note());
			play.Start(1);
			Assert.Contains("music: theme", play.printed);
		}
	}

	[Fact]
	public void AboutButtonRollsTheCreditsUntilATap() {
		using (Play play = new Play()) {
			// The about button loads scene 3, whose headline starts on the thanks line, changes
			// after 7 seconds and is back on it 35 seconds later. A tap anywhere then returns to a
			// scene with a Levels object.
			play.Start(1).Input("wait 0.1\n" + Play.Tap(Play.Find<GUITexture>("AboutButton")) + "wait 0.1");
			Assert.Contains("scene: 3", play.printed);
			GUIText headline = Play.Find<GUIText>("Headline");
			Assert.Equal("Thank you for playing", headline.text);
			play.Input("wait 7");
			Assert.Equal("Idea & Realisation", headline.text);
			Assert.Equal("Tom Rivers", Play.Find<GUIText>("Person").text);
			play.Input("wait 35");
			Assert.Equal("Thank you for playing", headline.text);
			play.Input("tap 640 400\nwait 0.1");
			Assert.NotNull(GameObject.Find("Levels"));
		}
	}

	[Fact]
	public void BuyingAsksTheStoreWhichAnswersUnpaid() {
		using (Play play = new Play()) {
			// Buying calls buyProduct(0) and an interstitial on the Android activity. No product
			// is acquired, so the buy button stays and hideAd is never called.
			play.Start(1).Input("wait 0.1\n" + Play.Tap(Play.Find<GUITexture>("BuyProduct")) + "wait 1");
			Assert.Contains("java: com.unity3d.player.UnityPlayer.currentActivity.buyProduct(0)", play.printed);
			Assert.Contains("java: com.unity3d.player.UnityPlayer.currentActivity.showTapForTapInterstitial()", play.printed);
			Assert.NotNull(GameObject.Find("BuyProduct"));
			Assert.DoesNotContain(play.printed, l => l.EndsWith("hideAd()"));
		}
	}

	[Fact]
	public void StoreCallbacksHideTheAdsOrAddHintPoints() {
		using (Play play = new Play()) {
			play.Start(1).Input("wait 0.1");
			// Product 0 hides the ads and logs a commerce event. The other two product ids
			// together add 10 hint points, and these are saved in the preferences.
			Play.state.SwitchToProductAcquiredBySend("product0");
			Assert.Contains("java: com.unity3d.player.UnityPlayer.currentActivity.hideAd()", play.printed);
			Assert.Contains("analytics: event Commerce, Product acquired, Product, 0", play.printed);
			Play.state.SwitchToProductAcquiredBySend("com.syravia.laserlogic.product1");
			Play.state.SwitchToProductAcquiredBySend("product7");
			Assert.Equal(10, Play.state.GetHintPoints());
			Assert.Contains("\"HintPoints\": 10", play.Prefs());
			// acquiredProducts is static and shared with every test, so finally empties it even
			// when an assert fails. With product 0 acquired at start, the buy button is gone and
			// the ads are never initialised.
			try {
				AndroidJavaObject.acquiredProducts.Add(0);
				play.Start(1).Input("wait 0.1");
				Assert.Null(GameObject.Find("BuyProduct"));
				Assert.DoesNotContain(play.printed, l => l.EndsWith("initializeAds()"));
			} finally {
				AndroidJavaObject.acquiredProducts.Clear();
			}
		}
	}

	[Fact]
	public void PauseButtonOnLevelSelectQuits() {
		using (Play play = new Play()) {
			// On the level-select scene the pause button quits, and quit is the last line printed.
			play.Start(1).Input("wait 0.1\n" + Play.Tap(Play.Find<GUITexture>("PauseButton")) + "wait 1");
			Assert.True(Engine.quit);
			Assert.Equal("quit", play.printed.Last());
		}
	}

	[Fact]
	public void HudShrinksByTheScreenWidthUnder1600() {
		using (Play play = new Play()) {
			// Insets and offsets are recorded at width 1600, and the scene then restarts at 1280.
			// Every value must become 1280 / 1600 = 0.8 of its recorded size, so a 100-pixel width
			// becomes 80.
			play.Start(2, width: 1600);
			// Objects are keyed by name, so two scaled objects with the same name would make
			// ToDictionary throw.
			Dictionary<string, Rect> insets = Engine.objects.Where(o => o.GetComponent<ScreenSizeModifierImage>() != null).ToDictionary(o => o.name, o => o.GetComponent<GUITexture>().pixelInset);
			Dictionary<string, Vector2> offsets = Engine.objects.Where(o => o.GetComponent<ScreenSizeModifierText>() != null).ToDictionary(o => o.name, o => o.GetComponent<GUIText>().pixelOffset);
			play.Start(2, width: 1280);
			// NotEmpty stops the loop below from passing with nothing to check.
			Assert.NotEmpty(insets);
			foreach (KeyValuePair<string, Rect> set in insets) {
				Rect r = Play.Find<GUITexture>(set.Key).pixelInset;
				Assert.Equal(new float[] { set.Value.x, set.Value.y, set.Value.width, set.Value.height }.Select(v => v * 0.8f), new float[] { r.x, r.y, r.width, r.height });
			}
			Assert.NotEmpty(offsets);
			foreach (KeyValuePair<string, Vector2> set in offsets)
				Assert.Equal(set.Value * 0.8f, Play.Find<GUIText>(set.Key).pixelOffset);
		}
	}
}
