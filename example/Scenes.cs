/*
 * Builds each scene in code when the engine loads it by index, so the game's scripts find the
 * objects, tags, layers and inspector fields they expect. Build picks a scene builder. Each
 * builder creates objects with Object, attaches scripts, and fills their fields with prefabs that
 * smaller builders make and register through Engine.Prefab. Child zeroes a child's local position,
 * so any offset is set after calling it. Button anchors a GUITexture by screen fraction and places
 * it by pixel inset. Names matter beyond display: some objects are looked up again with
 * GameObject.Find, and Host.Show prints texture and material names.
 */
using UnityEngine;

/// <summary>
/// Builds the scenes and prefabs that the scripts look up, in their plainest working form: the
/// objects by the names the scripts find, the scripts attached with their inspector fields set, and
/// blank art that has names. Layers: 8 laserable, 9 selectable, 12 tiles, 13 dragged. A laser
/// cannon, a mirror's aim point and a light box on one level stand at the same height, 2 plus 2 a level.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The other scenes are the literal indexes 0 to 3 in Build.
	/// </summary>
	public const int Photo = 4;

	/// <summary>
	/// An index outside 0 to 4 builds nothing, which leaves the loaded scene empty.
	/// </summary>
	public static void Build(int index) {
		if (index == 0)
			BuildIntro();
		else if (index == 1)
			BuildLevelSelect();
		else if (index == 2)
			BuildGame();
		else if (index == 3)
			BuildCredits();
		else if (index == Photo)
			BuildPhoto();
	}

	static void BuildIntro() {
		GameInput();
		Camera(new Vector3(0, 0, -10), Vector3.zero);
		// The intro, level select and game scenes each get their own GameInput and its prefabs,
		// built fresh on every load; the credits and photo scenes get none.
		Object("Intro").AddComponent<Intro>();
	}

	static void BuildLevelSelect() {
		GameInput();
		// This camera sits 2 up and 3 back, looking ahead to z 7.5 over the level boxes.
		Camera(new Vector3(0, 2, -3), new Vector3(0, 0, 7.5f));
		Object("Levels").AddComponent<Levels>().levelBoxPrefab = LevelBoxPrefab();
		Object("ParticleSystem").AddComponent<ParticleEmitter>();
		// Loading is centred: its inset (-128, -32, 256, 64) straddles the middle anchor by half
		// its size each way.
		Button("Loading", 0.5f, 0.5f, new Rect(-128, -32, 256, 64), 0.5f);
		Button("PlayButton", 0.5f, 0, new Rect(-64, 40, 128, 128), 0.5f).gameObject.AddComponent<PlayButton>().dialogBoxDimPrefab = DimPrefab();
		Button("BuyProduct", 1, 1, new Rect(-138, -138, 128, 128), 0.5f).gameObject.AddComponent<BuyProductButton>();
		// At anchor (0, 1), inset (10, -110, 100, 100) puts the button 10 pixels from the left,
		// with its top edge 10 pixels below the screen's top (-110 + 100).
		Button("PauseButton", 0, 1, new Rect(10, -110, 100, 100), 0.5f).gameObject.AddComponent<PauseButton>().textures = Art("quit", "back");
		Button("SoundButton", 0, 0, new Rect(10, 10, 100, 100), 0.5f).gameObject.AddComponent<SoundButton>().textures = Art("soundOn", "soundOff");
		Button("MusicButton", 0, 0, new Rect(120, 10, 100, 100), 0.5f).gameObject.AddComponent<MusicButton>().textures = Art("musicOn", "musicOff");
		Button("FingerSteeringButton", 0, 0, new Rect(230, 10, 100, 100), 0.5f).gameObject.AddComponent<FingerSteeringButton>().textures = Art("fingerOn", "fingerOff");
		Button("JoystickSteeringButton", 0, 0, new Rect(340, 10, 100, 100), 0.5f).gameObject.AddComponent<JoystickSteeringButton>().textures = Art("joystickOn", "joystickOff");
		Button("AboutButton", 1, 0, new Rect(-110, 10, 100, 100), 0.5f).gameObject.AddComponent<AboutButton>();
		// Each name is found again with GameObject.Find, so it must be unique in the scene.
		// Loading is not in the list and gets no ScreenSizeModifierImage.
		foreach (string name in new string[] { "PlayButton", "BuyProduct", "PauseButton", "SoundButton", "MusicButton", "FingerSteeringButton", "JoystickSteeringButton", "AboutButton" })
			GameObject.Find(name).AddComponent<ScreenSizeModifierImage>();
	}

	static void BuildGame() {
		GameInput();
		// The game camera stands 20 up and 15 back and looks at the board's centre. Its 40-degree
		// field of view is set before CameraMove is added.
		GameObject camera = Camera(new Vector3(0, 20, -15), Vector3.zero);
		camera.GetComponent<Camera>().fieldOfView = 40;
		Object("SelectionCamera");
		Object("World");

		GameObject game = Object("Game");
		Game g = game.AddComponent<Game>();
		g.mirrorPrefab = MirrorPrefab("Mirror");
		g.mirrorTurnablePrefab = MirrorPrefab("MirrorTurnable");
		g.mirrorMoveablePrefab = MirrorPrefab("MirrorMoveable");
		g.laserPrefab = LaserPrefab();
		// The script is added to whatever Prefab returns, not to the object Piece built.
		g.obstaclePrefab = Prefab(Piece("Obstacle", new Vector3(1, 2, 1)));
		g.obstaclePrefab.AddComponent<Obstacle>();
		g.pillarPrefab = Prefab(Piece("Pillar", new Vector3(0.6f, 2, 0.6f)));
		g.pillarPrefab.AddComponent<Pillar>();
		g.receiverPrefab = ReceiverPrefab();
		g.selectorPrefab = SelectorPrefab();
		game.AddComponent<GUILogic>();
		game.AddComponent<Tutorial>();
		game.AddComponent<Editor>();
		game.AddComponent<BoardGeneration>();
		camera.AddComponent<CameraMove>();

		GameObject hexField = Object("HexField");
		hexField.tag = "FieldTile";
		hexField.layer = 12;
		// One collider covers the whole board on layer 12. Centre -0.05 and height 0.1 make it
		// span y -0.1 to 0, so its top face lies at y 0.
		BoxCollider tiles = hexField.AddComponent<BoxCollider>();
		tiles.center = new Vector3(0, -0.05f, 0);
		tiles.size = new Vector3(22, 0.1f, 20);
		// The visible board is a separate object with a mesh filter and the "board" material, and
		// it has no collider.
		GameObject board = Object("HexFieldNew");
		board.AddComponent<MeshFilter>();
		Renderer(board, "board");

		DialogBox();
		Text("Level", 0.5f, 1, new Vector2(0, -20)).gameObject.AddComponent<ScreenSizeModifierText>();
		Text("AngleX", 0, 0, new Vector2(10, 140));
		Text("AngleY", 0, 0, new Vector2(10, 110));
		Button("PauseButton", 0, 1, new Rect(10, -110, 100, 100), 0.5f).gameObject.AddComponent<PauseButton>().textures = Art("pause", "back");
		Button("UndoContinueButton", 0, 1, new Rect(120, -110, 100, 100), 0.5f).gameObject.AddComponent<ContinueButton>().textures = Art("undo", "continue");
		Button("HelpButton", 0, 0.5f, new Rect(10, -50, 100, 100), 0.5f);
		Button("HintButton", 1, 0.5f, new Rect(-110, -50, 100, 100), 0.5f);
		string[] items = { "Mirror60", "Mirror120", "Mirror180", "Pillar1", "Pillar2", "Pillar3" };
		for (int i = 0; i < items.Length; i++) {
			// Six buttons run leftward from the top right: i 0 starts at x -660 and i 5 at -110,
			// each 100 wide with 10 pixels between.
			Button("AddItem" + items[i], 1, 1, new Rect(-660 + 110 * i, -110, 100, 100), 0.5f);
			// Each count sits 40 pixels right of its button's left edge (-620 against -660) and 10
			// below its top (-120 against -110).
			Text("AddItemCount" + items[i], 1, 1, new Vector2(-620 + 110 * i, -120)).gameObject.AddComponent<ScreenSizeModifierText>();
		}
		Button("JoystickBackground", 0, 0, new Rect(40, 40, 168, 168), 0.5f);
		// This keeps the Button's bottom-left anchor and changes only z, from 1 to 0.9.
		Button("JoystickForeground", 0, 0, new Rect(60, 60, 128, 128), 0.5f).transform.position = new Vector3(0, 0, 0.9f);
		Button("ZoomBackground", 1, 0, new Rect(-120, 40, 64, 240), 0.5f);
		Button("ZoomForeground", 1, 0, new Rect(-120, 60, 64, 64), 0.5f);
		foreach (string name in new string[] { "PauseButton", "UndoContinueButton", "HelpButton", "HintButton", "AddItemMirror60", "AddItemMirror120", "AddItemMirror180", "AddItemPillar1", "AddItemPillar2", "AddItemPillar3", "JoystickBackground", "JoystickForeground", "ZoomBackground", "ZoomForeground" })
			GameObject.Find(name).AddComponent<ScreenSizeModifierImage>();

		// The hint hand exists twice: as a world object with the "hand" material, and as a HUD
		// texture with an up and a down frame.
		GameObject hand = Object("HintHand");
		hand.AddComponent<HintHand>();
		Renderer(hand, "hand");
		Button("HintHand2D", 0, 0, new Rect(0, 0, 64, 64), 0.5f).gameObject.AddComponent<HintHand2D>().textures = Art("hand", "handDown");
	}

	static void BuildCredits() {
		Camera(new Vector3(0, 0, -10), Vector3.zero);
		Object("Outro").AddComponent<Outro>();
		// Both texts are anchored at y -0.2, a fifth of the screen height below its bottom edge.
		Text("Headline", 0.5f, -0.2f, new Vector2(0, 20));
		Text("Person", 0.5f, -0.2f, new Vector2(0, -20));
	}

	static void BuildPhoto() {
		Camera(new Vector3(0, 4, -6), new Vector3(0, 1, 0));
		// Each piece object gets one material that carries its own name.
		foreach (string name in new string[] { "Mirror", "MirrorMoveable", "MirrorTurnable", "Pillar", "Receiver", "Laser", "LaserYellow", "ReceiverYellow", "Obstacle" })
			Renderer(Object(name), name);
		Object("Foto").AddComponent<Foto>();
	}

	static void GameInput() {
		GameInput gI = Object("GameInput").AddComponent<GameInput>();
		gI.statePrefab = StatePrefab();
		gI.notePrefab = NotePrefab();
		gI.selectedRingPrefab = SelectedRingPrefab();
		// Prefab is given the finished object, and SelectedTile is added to what it returns.
		gI.selectedTilePrefab = Prefab(Renderer(Object("SelectedTile"), "tileMarker", "tileMarkerEdge"));
		gI.selectedTilePrefab.AddComponent<SelectedTile>();
		gI.lineRendererPrefab = LineRendererPrefab();
		// This material is set directly, not through a prefab.
		gI.lineRendererMaterial = new Material("aim");
	}

	static void DialogBox() {
		GameObject box = Object("DialogBox");
		DialogBox dialogBox = box.AddComponent<DialogBox>();
		dialogBox.dialogBoxDimPrefab = DimPrefab();
		// The array holds fifteen images named dialog0 to dialog14, in index order.
		dialogBox.dialogImages = Art("dialog0", "dialog1", "dialog2", "dialog3", "dialog4", "dialog5", "dialog6", "dialog7", "dialog8", "dialog9", "dialog10", "dialog11", "dialog12", "dialog13", "dialog14");
		dialogBox.dialogBoxImages = Art("back", "forward", "close");
		// Child zeroes each child's local position, so the children sit at the box's anchor and
		// are placed only by their pixel insets.
		Child(box, Button("ForwardButton", 0, 0, new Rect(150, -160, 64, 64), 0.15f));
		Child(box, Button("BackButton", 0, 0, new Rect(-214, -160, 64, 64), 0.15f));
		Child(box, Text("DialogText", 0, 0, new Vector2(-200, 150)));
		Child(box, Text("DialogHintText", 0, 0, new Vector2(150, 150)));
		Child(box, Button("DialogImage", 0, 0, new Rect(-64, -100, 128, 128), 0.5f));
		// Stars 1 to 5 step 64 pixels, from x -116 to 140, and start fully transparent.
		for (int i = 1; i <= 5; i++)
			Child(box, Button("RatingStar" + i, 0, 0, new Rect(-180 + 64 * i, 40, 48, 48), 0));
		// The frame is 500 by 400 pixels around the anchor. The 32-pixel corners sit at x -250 and
		// 218 and at y -200 and 168.
		Child(box, Button("BoxCornerLeftDown", 0, 0, new Rect(-250, -200, 32, 32), 0.5f));
		Child(box, Button("BoxCornerLeftUp", 0, 0, new Rect(-250, 168, 32, 32), 0.5f));
		Child(box, Button("BoxCornerRightUp", 0, 0, new Rect(218, 168, 32, 32), 0.5f));
		Child(box, Button("BoxCornerRightDown", 0, 0, new Rect(218, -200, 32, 32), 0.5f));
		// The edges fill the gaps between the corners: horizontals run from -218 for 436 pixels,
		// verticals from -168 for 336.
		Child(box, Button("BoxHorizontalUp", 0, 0, new Rect(-218, 168, 436, 32), 0.5f));
		Child(box, Button("BoxHorizontalDown", 0, 0, new Rect(-218, -200, 436, 32), 0.5f));
		Child(box, Button("BoxVerticalLeft", 0, 0, new Rect(-250, -168, 32, 336), 0.5f));
		Child(box, Button("BoxVerticalRight", 0, 0, new Rect(218, -168, 32, 336), 0.5f));
		// Parked off screen to the left, as DialogBox leaves it.
		box.transform.position = new Vector3(-1, 0.5f, 2);
	}

	static GameObject StatePrefab() {
		GameObject o = Object("State");
		State state = o.AddComponent<State>();
		// The array is sized to the thirteen names below. Array index i holds the clip named
		// sounds[i], so an entry's place in the list matters and the "unused" entry keeps the
		// later ones in position.
		state.audioClips = new AudioClip[13];
		string[] sounds = { "beam", "refused", "put", "notConnected", "explode", "click", "beamExplode", "star", "slide", "hint", "unused", "tick", "pick" };
		for (int i = 0; i < sounds.Length; i++)
			state.audioClips[i] = new AudioClip(sounds[i]);
		o.AddComponent<AudioSource>();
		// Of the two AudioSources, only the second gets a clip, "theme", so
		// GetComponent<AudioSource> returns the one without a clip.
		o.AddComponent<AudioSource>().clip = new AudioClip("theme");
		// JNIBridge gets the GoogleAnalyticsV3 component on the same object.
		o.AddComponent<JNIBridge>().googleAnalytics = o.AddComponent<GoogleAnalyticsV3>();
		return Prefab(o);
	}

	static GameObject NotePrefab() {
		GameObject o = Object("Note");
		o.AddComponent<GUIText>();
		o.AddComponent<Note>();
		// The background is 400 by 60 pixels, centred on the note's anchor.
		Child(o, Button("NoteBackground", 0, 0, new Rect(-200, -30, 400, 60), 0.5f));
		// The note is anchored at the screen centre, with z 3.
		o.transform.position = new Vector3(0.5f, 0.5f, 3);
		return Prefab(o);
	}

	static GameObject DimPrefab() {
		// A zero inset makes a 0 by 0 texture, and alpha 0 makes it transparent. Each call builds
		// a separate prefab; the level select scene and DialogBox each get one.
		return Prefab(Button("DialogBoxDim", 0, 0, new Rect(0, 0, 0, 0), 0).gameObject);
	}

	static GameObject SelectedRingPrefab() {
		GameObject o = Object("SelectedRing");
		o.AddComponent<SelectedRing>().material = new Material("ring");
		// The three ring children share the "ring" material, while SelectedRing gets its own
		// material.
		foreach (string name in new string[] { "Ring", "Ring.001", "Ring.002" })
			Child(o, Renderer(Object(name), "ring"));
		return Prefab(o);
	}

	/// <summary>
	/// Each call makes a new prefab, so GameInput and every laser prefab hold separate ones.
	/// </summary>
	static GameObject LineRendererPrefab() {
		GameObject o = Object("LineRenderer");
		o.AddComponent<LineRenderer>();
		return Prefab(o);
	}

	static GameObject LevelBoxPrefab() {
		GameObject o = Renderer(Object("LevelBox"), "levelBox");
		// Layer 9 is the selectable layer from the class summary. The collider is a 2 by 2 by 2
		// box.
		o.layer = 9;
		o.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		o.AddComponent<LevelBox>().materials = new Material[] { new Material("levelActive"), new Material("levelInactive") };
		// The press clip lasts 0.5 seconds. Its one event, at 0.5 seconds, calls a method named
		// "AnimatedEnded".
		AnimationClip clip = new AnimationClip();
		clip.name = "levelBoxPressed";
		clip.length = 0.5f;
		AnimationEvent ended = new AnimationEvent();
		ended.time = 0.5f;
		ended.functionName = "AnimatedEnded";
		clip.AddEvent(ended);
		o.AddComponent<Animation>().clip = clip;
		GameObject number = Child(o, Object("LevelNumber"));
		number.tag = "LevelNumber";
		number.AddComponent<TextMesh>();
		GameObject name = Child(o, Object("LevelName"));
		name.tag = "LevelName";
		// The name floats 1.5 below the box. The number stays at the box's centre, because Child
		// zeroes its position.
		name.transform.localPosition = new Vector3(0, -1.5f, 0);
		name.AddComponent<TextMesh>();
		return Prefab(o);
	}

	// The foot turns about y, the ankle tilts, and the plane half a unit above the foot reflects.
	static GameObject MirrorPrefab(string tag) {
		GameObject foot = Renderer(Object(tag), "mirrorFoot");
		// All three mirror prefabs share this layout and differ only in name and tag.
		foot.tag = tag;
		foot.layer = 8;
		GameObject ankle = Child(foot, Object("Ankle"));
		// Half a unit up puts the reflecting plane, and the aim point, at foot height plus 0.5.
		ankle.transform.localPosition = new Vector3(0, 0.5f, 0);
		GameObject plane = Child(ankle, Renderer(Object("MirrorPlane"), "mirror"));
		plane.tag = "MirrorPlane";
		plane.layer = 8;
		// The plane's collider is 1.2 wide, 1 tall and 0.1 thick.
		plane.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1, 0.1f);
		// Angle is added to what Prefab returns, through the Mirror's own field.
		plane.AddComponent<Mirror>().anglePrefab = Prefab(Renderer(Object("Angle"), "angle"));
		plane.GetComponent<Mirror>().anglePrefab.AddComponent<Angle>();
		return Prefab(foot);
	}

	// The cannon stands half a unit above the foot, which is 2.5 high.
	static GameObject LaserPrefab() {
		GameObject foot = Renderer(Object("Laser"), "laserFoot");
		foot.tag = "Laser";
		// The foot is scaled 2.5 high, and the cannon below inherits that scale in its local
		// space.
		foot.transform.localScale = new Vector3(1, 2.5f, 1);
		GameObject cannon = Child(foot, Renderer(Object("LaserCannon"), "laserCannon"));
		// The local offset is divided by the parent's y scale: 0.5 / 2.5 = 0.2, and 0.2 times 2.5
		// gives half a world unit.
		cannon.transform.localPosition = new Vector3(0, 0.5f / 2.5f, 0);
		Laser laser = cannon.AddComponent<Laser>();
		// Each list gives one material per beam or cannon state. Both have a fifth entry after the
		// four colours: "beamBlocked" and "laserGreen".
		laser.lineRendererMaterials = Materials("beamRed", "beamYellow", "beamMagenta", "beamCyan", "beamBlocked");
		laser.meshRendererMaterials = Materials("laserRed", "laserYellow", "laserMagenta", "laserCyan", "laserGreen");
		laser.lineRendererPrefab = LineRendererPrefab();
		laser.beamExplodePrefab = ExplodePrefab();
		return Prefab(foot);
	}

	static GameObject ReceiverPrefab() {
		GameObject o = Piece("Receiver", new Vector3(0.6f, 2.5f, 0.6f));
		// The collider size is in the scaled local space: (1, 0.4, 1) times the scale (0.6, 2.5,
		// 0.6) gives a box 0.6 wide and 1 unit high.
		o.GetComponent<BoxCollider>().size = new Vector3(1, 0.4f, 1);
		// The nucleus sits at the receiver's centre.
		Child(o, Renderer(Object("ReceiverNucleus"), "nucleus"));
		Receiver receiver = o.AddComponent<Receiver>();
		receiver.receiverMaterials = Materials("receiverRed", "receiverYellow", "receiverMagenta", "receiverCyan");
		receiver.particleMaterials = Materials("particlesRed", "particlesYellow", "particlesMagenta", "particlesCyan");
		receiver.hintPrefab = Prefab(Renderer(Object("Hint"), "hint"));
		receiver.receiverExplodePrefab = ExplodePrefab();
		return Prefab(o);
	}

	static GameObject ExplodePrefab() {
		GameObject o = Object("Explosion");
		o.AddComponent<ReceiverExplode>().materials = Materials("debrisRed", "debrisYellow", "debrisMagenta", "debrisCyan", "debrisGreen");
		// Four debris pieces, each with a Rigidbody and the shared "debris" material, all start at
		// the explosion's centre.
		for (int i = 0; i < 4; i++)
			Child(o, Renderer(Object("Side"), "debris")).AddComponent<Rigidbody>();
		return Prefab(o);
	}

	static GameObject SelectorPrefab() {
		GameObject o = Object("Selector");
		o.layer = 9;
		// Layer 9 makes it selectable, with a sphere of radius 0.7.
		o.AddComponent<SphereCollider>().radius = 0.7f;
		o.AddComponent<Selector>();
		return Prefab(o);
	}

	// A piece that beams hit: tagged, on the laserable layer, with a box of its scale.
	static GameObject Piece(string tag, Vector3 scale) {
		// The tag also names the piece's material.
		GameObject o = Renderer(Object(tag), tag);
		o.tag = tag;
		o.layer = 8;
		// Scale is set before the collider is added.
		o.transform.localScale = scale;
		o.AddComponent<BoxCollider>();
		return o;
	}

	static GameObject Camera(Vector3 position, Vector3 lookAt) {
		// The tag, not the name, is what Camera.main finds. LookAt runs after the position is set
		// so it aims from there.
		GameObject o = Object("Main Camera");
		o.tag = "MainCamera";
		o.AddComponent<Camera>();
		o.transform.position = position;
		o.transform.LookAt(lookAt);
		return o;
	}

	static GUITexture Button(string name, float x, float y, Rect inset, float alpha) {
		GUITexture t = Object(name).AddComponent<GUITexture>();
		// x and y are screen fractions, where 0 is the left or bottom edge and 1 the right or top
		// edge.
		t.transform.position = new Vector3(x, y, 1);
		// Sized by its inset alone, as the scripts' HUD textures are in Unity.
		t.transform.localScale = new Vector3(0, 0, 1);
		// The texture's size comes from the inset, and its name is the button's name, which Show
		// prints.
		t.texture = new Texture2D((int)inset.width, (int)inset.height);
		t.texture.name = name;
		t.pixelInset = inset;
		// All buttons share a 0.5 grey and differ only in alpha.
		t.color = new Color(0.5f, 0.5f, 0.5f, alpha);
		return t;
	}

	static GUIText Text(string name, float x, float y, Vector2 offset) {
		GUIText t = Object(name).AddComponent<GUIText>();
		// Show prints a text only when it is non-empty and its anchor plus offset lies on screen.
		t.transform.position = new Vector3(x, y, 1);
		t.pixelOffset = offset;
		return t;
	}

	static GameObject Renderer(GameObject o, params string[] materials) {
		// One material per name, in order. Returning o lets callers chain Child and Prefab.
		o.AddComponent<Renderer>().materials = Materials(materials);
		return o;
	}

	static Material[] Materials(params string[] names) {
		return System.Array.ConvertAll(names, n => new Material(n));
	}

	static Texture2D[] Art(params string[] names) {
		return System.Array.ConvertAll(names, n => {
			// Every named texture is 100 by 100, whatever the art.
			Texture2D t = new Texture2D(100, 100);
			t.name = n;
			return t;
		});
	}

	static GameObject Object(string name) { return new GameObject(name); }

	static GameObject Child(GameObject parent, GameObject child) {
		// The parent is set first, then the position is zeroed. Callers that need an offset set it
		// after this call, as MirrorPrefab does for the ankle, because setting it earlier would be
		// wiped.
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		return child;
	}

	/// <summary>
	/// For a component, its whole GameObject is parented.
	/// </summary>
	static GameObject Child(GameObject parent, Component child) { return Child(parent, child.gameObject); }

	/// <summary>
	/// Every prefab goes through Engine.Prefab, and its return value is what callers keep.
	/// </summary>
	static GameObject Prefab(GameObject o) { return Engine.Prefab(o); }
}
