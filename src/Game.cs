/*
 * Builds a hexagonal board, loads a puzzle level from a semicolon-separated text format and runs
 * it until it is won. Awake gathers scene references and allocates fixed-size arrays. Start finds
 * State, builds the tile grid and mesh with SetupBoard, then passes a level string to SetupLevel,
 * which clears the old level and calls one Setup method per entry. Those methods read positions
 * from tileInstances, so the board must exist before any level is parsed. Update watches
 * receiverActual for the win, and CalculateLevelString writes the board back in the format
 * SetupLevel reads.
 */
using UnityEngine;
using UnityScript.Lang;
using static UnityScript.Lang.UnityBuiltins;

[System.Serializable]
public class Game : MonoBehaviour {

	public bool editorMode;

	public GameObject mirrorPrefab;
	public GameObject mirrorTurnablePrefab;
	public GameObject mirrorMoveablePrefab;
	public GameObject hintPrefab;
	public GameObject laserPrefab;
	public GameObject obstaclePrefab;
	public GameObject pillarPrefab;
	public GameObject receiverPrefab;
	public GameObject selectorPrefab;

	/// <summary>
	/// Static, so all Game instances share one palette; Awake refills it with five colors, one for
	/// each slot of laserInstances.
	/// </summary>
	public static Color[] laserColors;

	public string boardString = "";

	/// <summary>
	/// Each instance array is sized in Awake and filled from slot 0 upward. The matching counter
	/// below is the number of live slots, and ClearLevel destroys only those slots before it zeroes
	/// the counter.
	/// </summary>
	public Laser[] laserInstances;
	public GameObject[] mirrorInstances;
	public GameObject[] receiverInstances;
	public GameObject[] obstacleInstances;
	public GameObject[] pillarInstances;
	/// <summary>
	/// Indexed [tileX, tileZ] exactly as level strings give them. SetupBoard fills only cells whose
	/// tileX and tileZ - 5 are both even or both odd; every other cell stays null.
	/// </summary>
	public HexTile[,] tileInstances;
	public GameObject[] hintInstances;

	public int laserIndex = 0;
	public int mirrorIndex = 0;
	public int receiverIndex = 0;
	/// <summary>
	/// Equals receiverIndex right after loading. Update treats zero as the win, so a level string
	/// without R entries is won as soon as no beam is animating.
	/// </summary>
	public int receiverActual = 0;	//Necessary for endgame check, because index is used for something else
	public int tileIndex = 0;
	public int obstacleIndex = 0;
	public int pillarIndex = 0;

	public bool isLevelWon = false;
	public bool isGameWon = false;

	/// <summary>
	/// Stacks of slot numbers into mirrorInstances or pillarInstances, one for each item off the
	/// board. Tag Mirror uses the 120 stack, MirrorTurnable 180 and MirrorMoveable 60; pillars of
	/// level 0, 1 and 2 use Pillar1, 2 and 3. They stay null until ClearLevel runs
	/// ResetOffboardIndices.
	/// </summary>
	public Array offboardIndexMirror60;
	public Array offboardIndexMirror120;
	public Array offboardIndexMirror180;
	public Array offboardIndexPillar1;
	public Array offboardIndexPillar2;
	public Array offboardIndexPillar3;

	/// <summary>
	/// Used as a stack whose top is undoIndex. ClearLevel sets undoIndex to -1 for an empty stack,
	/// and AddUndo increments it before writing, so entries fill slots 0 upward.
	/// </summary>
	public Undo[] undo = new Undo[100];	//These are the actions (lasers, receivers) to be undone, not the undo undos
	public int undoIndex = 0;
	/// <summary>
	/// Counts the mirror entries popped by PerformUndo since the last ClearLevel; CalculateRating
	/// lowers the rating as it grows.
	/// </summary>
	public int undoCount = 0;

	public int mirrorUsedCountCurrent = 0;
	/// <summary>
	/// Incremented once per M, T or V entry that SetupLevel parses, whether onboard or offboard,
	/// and zeroed by ClearLevel.
	/// </summary>
	public int mirrorUsedCountGoal = 0;
	
	//References
	private State state;
	private GameInput gI;
	private DialogBox dialogBox;
	private GUILogic guiLogic;
	private PauseButton pauseButton;
	private ContinueButton continueButton;
	
	private GameObject world;
	private GameObject[] selectorInstances;
	private GUIText levelText;
	private int selectorIndex = 0;

	/// <summary>
	/// Reset by ClearLevel, so Update shows the tutorial once per loaded level.
	/// </summary>
	private bool isTutorialDisplayed = false;

	private Transform hexField;
	private Transform hexFieldNew;
	private BoardGeneration boardGeneration;

	/// <summary>
	/// Looks up scene objects by absolute path; if one is missing, Find returns null and the
	/// chained GetComponent throws. The array sizes below cap a level at five lasers, 30 mirrors,
	/// 40 obstacles, 20 pillars, 30 receivers and 70 selectors.
	/// </summary>
	public virtual void Awake() {
		gI = (GameInput)GameObject.Find("/GameInput").GetComponent(typeof(GameInput));
		dialogBox = (DialogBox)GameObject.Find("/DialogBox").GetComponent(typeof(DialogBox));
		levelText = (GUIText)GameObject.Find("/Level").GetComponent(typeof(GUIText));
		pauseButton = (PauseButton)GameObject.Find("/PauseButton").GetComponent(typeof(PauseButton));
		continueButton = (ContinueButton)GameObject.Find("/UndoContinueButton").GetComponent(typeof(ContinueButton));

		guiLogic = (GUILogic)GetComponent(typeof(GUILogic));

		world = GameObject.Find("/World");

		hexField = GameObject.Find("HexField").transform;

		hexFieldNew = GameObject.Find("HexFieldNew").transform;
		boardGeneration = (BoardGeneration)GetComponent(typeof(BoardGeneration));

		// tileX runs 0 to 20 along a row and tileZ 0 to 10, with the center row at 5; SetupBoard
		// fills 91 of these cells.
		tileInstances = new HexTile[21, 11];

		mirrorInstances = new GameObject[30];
		laserInstances = new Laser[5];
		obstacleInstances = new GameObject[40];
		pillarInstances = new GameObject[20];
		receiverInstances = new GameObject[30];

		selectorInstances = new GameObject[70];
		hintInstances = new GameObject[2];

		laserColors = new Color[5];
		laserColors[0] = new Color(1f, 0f, 0f, 1f); //red
		laserColors[1] = new Color(1f, 1f, 0f, 1f); //yellow
		laserColors[2] = new Color(1f, 0f, 1f, 1f); //magenta
		laserColors[3] = new Color(0f, 1f, 1f, 1f); //cyan
		laserColors[4] = new Color(0f, 1f, 0f, 1f); //green
	}

	public virtual void Start() {
		// State is found by its instantiated clone name, so it must already be in the scene when
		// Start runs.
		state = (State)GameObject.Find("/State(Clone)").GetComponent(typeof(State));

		SetupBoard();

		// Level -1 loads the built-in string and switches to level 30, so SetupLevel shows 31 and
		// records 30 as last played. A stored paused string is used only if it was saved for this
		// same level. In every other case the level's entry in state.levels is loaded.
		string levelString = null;
		if (state.level == -1) {
			levelString = "M/14-5=1|0$0*270;V/14-9=1|0$0*203.051;V/7-4=1|0$0*29.99995;M/8-3=1|0$0*38.05102;M/10-3=1|0$0*90.00001;M/11-10=1|0$0*203.051;T/10-7=1|0$0*203.051;O/15-6=1|0;P/6-1=1|0;R/11-4&-0.866025,0,-0.5000008,?0|0;R/5-8&1,0,-5.322442E-10,?0|0;R/12-7&-0.4999993,0,0.8660258,?1|0;L/8-7|0$0*120?;L/14-1|0$0*310.8935?;";
			state.level = 30;
		} else if (state.pausedLevel != -1 && state.pausedLevel == state.level)
			levelString = state.pausedLevelString;
		else
			levelString = state.levels[state.level];

		SetupLevel(levelString);
	}

	public virtual void Update() {
		// Runs only in play mode and until the level is won; once isLevelWon is set, nothing here
		// runs again until ClearLevel resets it.
		if (state.gameMode == "play" && !isLevelWon) {
			if (!isTutorialDisplayed) {
				Tutorial tut = (Tutorial)GetComponent(typeof(Tutorial));
				tut.DisplayTutorial();
				isTutorialDisplayed = true;
			}

			if (receiverActual == 0) {
				//Check if all beams are done, only then won
				bool allBeamsFinished = true;
				// Setting i to laserIndex ends the loop at the first beam that is still animating,
				// so the win waits until every beam animation has finished.
				for (int i=0; i<laserIndex; i++) {
					if (laserInstances[i].isBeamAnimated) {
						allBeamsFinished = false;
						i = laserIndex;
					}
				}
				//Only continue if all beams are finished
				if (allBeamsFinished) {
					// Set before the dialog so this block cannot fire again on the next frame.
					isLevelWon = true;
					gI.Deselect();
					
					//And display won dialog box (bang)
					float rating = CalculateRating();
					// CalculateRating returns a whole number from 1 to 5, so the int cast drops
					// nothing.
					dialogBox.SetDialog(25, (int)rating);
					pauseButton.SetMode(0);	// disable buttons
					continueButton.SetMode(1);
					state.SetPausedLevel("", -1);	// discard pause progress
					state.UpdateLevelWon();
					// With N = State.numberOfLevels, winning level N - 1 sets isGameWon, and any
					// lower level records the next one as last played. A level of N or above
					// changes neither.
					if (state.level < State.numberOfLevels) {
						if (state.level == State.numberOfLevels-1)
							isGameWon = true;
						else
							state.SetLastLevelPlayed(state.level + 1);
					}
				}
			}
		}
	}

	//When app gets suspended, this persists the current state of the level for later use when restoring the app
	public virtual void PersistLevelString() {
		// Won levels are skipped; Update has already cleared their pause record.
		if (!isLevelWon) {
			CalculateLevelString();
			state.SetPausedLevel(boardString, state.level);
		}
	}

	/// <summary>
	/// Unity calls this with true when the app is suspended; resuming passes false and saves
	/// nothing.
	/// </summary>
	public virtual void OnApplicationPause(bool paused) {
		if (paused)
			PersistLevelString();
	}

/*
 *  LEVEL BUILDER	
 */

	public virtual void SetupLevel(string levelString) {
		// Runs first, so the counters, the undo stack and the offboard stacks are fresh before the
		// entries below push into them.
		ClearLevel();

		boardString = levelString;

		levelText.text = "" + (state.level + 1);

		if (state.level != -1)
			state.SetLastLevelPlayed(state.level);

		// j marks the start of the current entry and i its ';' terminator. Text after the last ';'
		// is never parsed, so every entry needs one. Character 0 is the type, and fields start at
		// index 2.
		int j = 0;
		int i = levelString.IndexOf(";", 0);
		while (i != -1) {
			string str = levelString.Substring(j, i-j);
			// Each field sits between the first occurrences of its two markers. Lasers read
			// L/tileX-tileZ|level$rotX*rotY?refs, obstacles and pillars read
			// tileX-tileZ=onboard|level, and receivers read tileX-tileZ&hint?laser|level. A '-'
			// inside a receiver's hint is harmless, because IndexOf finds the '-' after tileX
			// first. Unknown type letters are skipped.
			string type = str.Substring(0, 1);
			if (type == "M") {
				// Mirrors read type/tileX-tileZ=onboard|level$rotX*rotY. For example,
				// "V/4-6=1|0$0*90" gives tileX 4, tileZ 6, onboard 1, level 0, rotX 0 and rotY 90.
				// The M, T and V branches differ only in the letter passed on as type.
				SetupMirror(parseInt(str.Substring(2, str.IndexOf("-") - 2)), 
				            parseInt(str.Substring(str.IndexOf("-")+1, str.IndexOf("=") - str.IndexOf("-")-1)), 
				            parseInt(str.Substring(str.IndexOf("=")+1, str.IndexOf("|") - str.IndexOf("=")-1)), 
				            parseInt(str.Substring(str.IndexOf("|")+1, str.IndexOf("$") - str.IndexOf("|")-1)), 
				            parseFloat(str.Substring(str.IndexOf("$")+1, str.IndexOf("*") - str.IndexOf("$")-1)), 
				            parseFloat(str.Substring(str.IndexOf("*")+1)),
				            str.Substring(0, 1));
				mirrorUsedCountGoal++;
			}
			else if (type =="T") {
				SetupMirror(parseInt(str.Substring(2, str.IndexOf("-") - 2)), 
				            parseInt(str.Substring(str.IndexOf("-")+1, str.IndexOf("=") - str.IndexOf("-")-1)), 
				            parseInt(str.Substring(str.IndexOf("=")+1, str.IndexOf("|") - str.IndexOf("=")-1)), 
				            parseInt(str.Substring(str.IndexOf("|")+1, str.IndexOf("$") - str.IndexOf("|")-1)), 
				            parseFloat(str.Substring(str.IndexOf("$")+1, str.IndexOf("*") - str.IndexOf("$")-1)), 
				            parseFloat(str.Substring(str.IndexOf("*")+1)),
				            str.Substring(0, 1));
				mirrorUsedCountGoal++;
			}
			else if (type =="V") {
				SetupMirror(parseInt(str.Substring(2, str.IndexOf("-") - 2)), 
				            parseInt(str.Substring(str.IndexOf("-")+1, str.IndexOf("=") - str.IndexOf("-")-1)), 
				            parseInt(str.Substring(str.IndexOf("=")+1, str.IndexOf("|") - str.IndexOf("=")-1)), 
				            parseInt(str.Substring(str.IndexOf("|")+1, str.IndexOf("$") - str.IndexOf("|")-1)), 
				            parseFloat(str.Substring(str.IndexOf("$")+1, str.IndexOf("*") - str.IndexOf("$")-1)), 
				            parseFloat(str.Substring(str.IndexOf("*")+1)),
				            str.Substring(0, 1));
				mirrorUsedCountGoal++;
			}
			else if (type == "L")
				SetupLaser(parseInt(str.Substring(2, str.IndexOf("-") - 2)), 
				           parseInt(str.Substring(str.IndexOf("-")+1, str.IndexOf("|") - str.IndexOf("-")-1)), 
				           parseInt(str.Substring(str.IndexOf("|")+1, str.IndexOf("$") - str.IndexOf("|")-1)), 
				           parseFloat(str.Substring(str.IndexOf("$")+1, str.IndexOf("*") - str.IndexOf("$")-1)), 
				           parseFloat(str.Substring(str.IndexOf("*")+1, str.IndexOf("?") - str.IndexOf("*")-1)), 
				           str.Substring(str.IndexOf("?")+1));

			else if (type == "O")
				SetupObstacle(parseInt(str.Substring(2, str.IndexOf("-") - 2)), 
				              parseInt(str.Substring(str.IndexOf("-")+1, str.IndexOf("=") - str.IndexOf("-")-1)), 
				              parseInt(str.Substring(str.IndexOf("=")+1, str.IndexOf("|") - str.IndexOf("=")-1)), 
				              parseInt(str.Substring(str.IndexOf("|")+1)));

			else if (type == "P")
				SetupPillar(parseInt(str.Substring(2, str.IndexOf("-") - 2)), 
				            parseInt(str.Substring(str.IndexOf("-")+1, str.IndexOf("=") - str.IndexOf("-")-1)), 
				            parseInt(str.Substring(str.IndexOf("=")+1, str.IndexOf("|") - str.IndexOf("=")-1)), 
				            parseInt(str.Substring(str.IndexOf("|")+1)));
			
			else if (type == "R")
				SetupReceiver(parseInt(str.Substring(2, str.IndexOf("-") - 2)), 
				              parseInt(str.Substring(str.IndexOf("-")+1, str.IndexOf("&") - str.IndexOf("-")-1)), 
				              str.Substring(str.IndexOf("&")+1, str.IndexOf("?") - str.IndexOf("&")-1), 
				              parseInt(str.Substring(str.IndexOf("?")+1, str.IndexOf("|") - str.IndexOf("?")-1)), 
				              parseInt(str.Substring(str.IndexOf("|")+1)));
			
			j = i + 1;
			i = levelString.IndexOf(";", j);
		}

		guiLogic.SetupAddItemButtons();
	}

	/// <summary>
	/// Destroys only the live slots of each array, then zeroes the counters so later Setup calls
	/// overwrite the old references. Unity's Destroy takes effect at the end of the frame.
	/// </summary>
	public virtual void ClearLevel() {
		continueButton.SetMode(0);
		pauseButton.SetMode(1);

		((CameraMove)Camera.main.GetComponent(typeof(CameraMove))).Reset();
		
		// Lasers are removed through their foot, which SetupLaser reparents under world.
		int i = 0;

		//Laser remove
		for (; i<laserIndex; i++)
			Destroy( (laserInstances[i].foot).gameObject );	//Has to be destroyied this way, instead of using ((Laser)o.GetComponent(typeof(Laser))).foot.gameObject
		i= 0;
		//Mirror remove
		for (; i<mirrorIndex; i++)
			Destroy( mirrorInstances[i] );
		i= 0;
		//Obstacle remove
		for (; i<obstacleIndex; i++)
			Destroy( obstacleInstances[i] );
		i= 0;
		//Pillar remove
		for (; i<pillarIndex; i++)
			Destroy( pillarInstances[i] );
		i= 0;
		//Receiver remove
		for (; i<receiverIndex; i++)
			Destroy( receiverInstances[i] );
		i= 0;
		
		//Selector remove
		for (; i<selectorIndex; i++)
			Destroy( selectorInstances[i] );
		
		laserIndex = 0;
		mirrorIndex = 0;
		obstacleIndex = 0;
		pillarIndex = 0;
		receiverIndex = 0;
		receiverActual = 0;

		//MirrosUsed count reset
		mirrorUsedCountCurrent = 0;
		mirrorUsedCountGoal = 0;
				
		selectorIndex = 0;
		isLevelWon = false;
		isTutorialDisplayed = false;

		// -1 marks the undo stack as empty for both AddUndo and PerformUndo.
		undoIndex = -1;
		undoCount = 0;

		//Free inactive mirros and pillars for later usage
		ResetOffboardIndices();
	}
	
/*
 *  TEMPLATES	
 */

	public virtual Transform SetupSelector(GameObject o, string localTag) {
		// Writes into the current selectorIndex slot without advancing it; each Setup method
		// advances that counter instead. Parenting the selector to o makes it follow o.
		selectorInstances[selectorIndex] = (GameObject)Instantiate(selectorPrefab, o.transform.position, Quaternion.identity);
		selectorInstances[selectorIndex].tag = localTag;
		((Selector)selectorInstances[selectorIndex].GetComponent(typeof(Selector))).selected = o.transform;
		selectorInstances[selectorIndex].transform.parent = o.transform;
		return selectorInstances[selectorIndex].transform;
	}

	/// <summary>
	/// The laser's slot number becomes its id, the index PerformUndo uses to reach it through
	/// laserInstances.
	/// </summary>
	public virtual void SetupLaser(int tileX, int tileZ, int level, float rotationX, float rotationY, string mirrorReferences) {
		GameObject o = (GameObject)Instantiate(laserPrefab, tileInstances[tileX, tileZ].position, Quaternion.identity);

		laserInstances[laserIndex] = (Laser)o.GetComponentInChildren(typeof(Laser));

		//Foot gets Y shift for level
		float newY = laserInstances[laserIndex].foot.position.y + (0.25f + laserInstances[laserIndex].foot.localScale.y/2 + level*2);
		// Raises the foot by 0.25 plus half its height plus 2 per level. For example, y 0, scale
		// 0.5 and level 1 give 0 + 0.25 + 0.25 + 2 = 2.5.
		Vector3 newV = laserInstances[laserIndex].foot.position;
		newV.y = newY;
		laserInstances[laserIndex].foot.position = newV;

		//Set rotation
		laserInstances[laserIndex].foot.eulerAngles = new Vector3(0f, rotationY, 0f);
		// The foot gets only the yaw, while the cannon gets both pitch and yaw.
		laserInstances[laserIndex].laserCannon.eulerAngles = new Vector3(rotationX, rotationY, 0f);	//Tile rotation + rotations

		//Set properties
		laserInstances[laserIndex].tileX = tileX;
		laserInstances[laserIndex].tileZ = tileZ;
		laserInstances[laserIndex].level = level;
		laserInstances[laserIndex].id = laserIndex;
		tileInstances[tileX, tileZ].Set(level, o);

		laserInstances[laserIndex].foot.parent = world.transform;

		// CalculateLevelString always writes an empty reference string, so reloading a paused
		// level skips this call.
		if (mirrorReferences != "")
			laserInstances[laserIndex].SetMirrorReferenceString(mirrorReferences);

		selectorIndex++;
		laserIndex++;
	}

	/// <summary>
	/// type is the entry's first letter; M, T and V select the plain, turnable and moveable mirror
	/// prefabs.
	/// </summary>
	public virtual void SetupMirror(int tileX, int tileZ, int offboard, int level, float rotationX, float rotationY, string type) {
		//Type = first char of tag of instance

		if (type == "T")
			mirrorInstances[mirrorIndex] = (GameObject)Instantiate(mirrorTurnablePrefab);
		else if (type == "M")
			mirrorInstances[mirrorIndex] = (GameObject)Instantiate(mirrorPrefab);
		else if (type == "V")
			mirrorInstances[mirrorIndex] = (GameObject)Instantiate(mirrorMoveablePrefab);

		// Every mirror starts at its tile facing yaw 180. Its height comes from SetYPos, which is
		// called only after level is set.
		mirrorInstances[mirrorIndex].transform.position = tileInstances[tileX, tileZ].position;
		mirrorInstances[mirrorIndex].transform.eulerAngles = new Vector3(0, 180f, 0);

		//Set properties
		((Mirror)mirrorInstances[mirrorIndex].GetComponentInChildren(typeof(Mirror))).tileX = tileX;
		((Mirror)mirrorInstances[mirrorIndex].GetComponentInChildren(typeof(Mirror))).tileZ = tileZ;
		((Mirror)mirrorInstances[mirrorIndex].GetComponentInChildren(typeof(Mirror))).level = level;
		((Mirror)mirrorInstances[mirrorIndex].GetComponentInChildren(typeof(Mirror))).SetYPos();

		((Mirror)mirrorInstances[mirrorIndex].GetComponentInChildren(typeof(Mirror))).id = mirrorIndex;
		((Mirror)mirrorInstances[mirrorIndex].GetComponentInChildren(typeof(Mirror))).isOffboard = offboard == 0;

		// onboard 0 means offboard: the slot number goes on the stack for that type and the tile
		// stays free. Otherwise the mirror claims its tile at its level. For example,
		// "M/4-2=0|1..." pushes its id onto offboardIndexMirror120.
		if (offboard == 0 && type == "M")
			offboardIndexMirror120.Push(mirrorIndex);
		else if (offboard == 0 && type == "T")
			offboardIndexMirror180.Push(mirrorIndex);
		else if (offboard == 0 && type == "V")
			offboardIndexMirror60.Push(mirrorIndex);
		else
			tileInstances[tileX, tileZ].Set(level, mirrorInstances[mirrorIndex]);

		mirrorInstances[mirrorIndex].transform.parent = world.transform;

		selectorIndex++;
		mirrorIndex++;
	}

	public virtual void SetupObstacle(int tileX, int tileZ, int offboard, int level) {
		//Offboard not needed. There is no offboard for obstacles

		obstacleInstances[obstacleIndex] = (GameObject)Instantiate(obstaclePrefab, tileInstances[tileX, tileZ].position, Quaternion.identity);

		// Same lift as lasers: 0.25 plus half the obstacle's height plus 2 per level.
		float newY = obstacleInstances[obstacleIndex].transform.position.y + (0.25f + obstacleInstances[obstacleIndex].transform.localScale.y/2 + level*2);
		Vector3 newV = obstacleInstances[obstacleIndex].transform.position;
		newV.y = newY;
		obstacleInstances[obstacleIndex].transform.position = newV;

		((Obstacle)obstacleInstances[obstacleIndex].GetComponent(typeof(Obstacle))).tileX = tileX;
		((Obstacle)obstacleInstances[obstacleIndex].GetComponent(typeof(Obstacle))).tileZ = tileZ;
		((Obstacle)obstacleInstances[obstacleIndex].GetComponent(typeof(Obstacle))).level = level;
		
		tileInstances[tileX, tileZ].Set(level, obstacleInstances[obstacleIndex]);

		obstacleInstances[obstacleIndex].transform.parent = world.transform;
		
		selectorIndex++;
		obstacleIndex++;
	}

	public virtual void SetupPillar(int tileX, int tileZ, int offboard, int level) {
		pillarInstances[pillarIndex] = (GameObject)Instantiate(pillarPrefab);
		pillarInstances[pillarIndex].transform.position = tileInstances[tileX, tileZ].position;
	
		//Appropriate height for pillar
		float newY = pillarInstances[pillarIndex].transform.localScale.y * (level+1);
		// Pillars grow rather than rise: the y scale is multiplied by level + 1, so a level 2
		// pillar is three times its prefab height.
		Vector3 newV = pillarInstances[pillarIndex].transform.localScale;
		newV.y = newY;
		pillarInstances[pillarIndex].transform.localScale = newV;

		//Setting values
		((Pillar)pillarInstances[pillarIndex].GetComponent(typeof(Pillar))).tileX = tileX;
		((Pillar)pillarInstances[pillarIndex].GetComponent(typeof(Pillar))).tileZ = tileZ;
		((Pillar)pillarInstances[pillarIndex].GetComponent(typeof(Pillar))).level = level;
		((Pillar)pillarInstances[pillarIndex].GetComponent(typeof(Pillar))).id = pillarIndex;
		((Pillar)pillarInstances[pillarIndex].GetComponent(typeof(Pillar))).isOffboard = offboard == 0;

		// An offboard pillar's slot goes on the stack for its level, and a level outside 0 to 2
		// reaches no stack. An onboard pillar claims its tile at level 0, whatever its height.
		if (offboard == 0) {	//Offboarded pillars are valid. Place them in corresponding offboard slot
			if (level == 0)
				offboardIndexPillar1.Push(pillarIndex);
			else if (level == 1)
				offboardIndexPillar2.Push(pillarIndex);
			else if (level == 2)
				offboardIndexPillar3.Push(pillarIndex);
		} else
			tileInstances[tileX, tileZ].Set(0, pillarInstances[pillarIndex]);

		// SetYPos runs after parenting, so it sees the pillar under world with its final scale.
		pillarInstances[pillarIndex].transform.parent = world.transform;

		((Pillar)pillarInstances[pillarIndex].GetComponent(typeof(Pillar))).SetYPos();

		selectorIndex++;
		pillarIndex++;
	}

	public virtual void SetupReceiver(int tileX, int tileZ, string hint, int laser, int level) {
		receiverInstances[receiverIndex] = (GameObject)Instantiate(receiverPrefab, tileInstances[tileX, tileZ].position, Quaternion.identity);

		//Receiver gets Y shift for level
		float newY = receiverInstances[receiverIndex].transform.position.y + (0.25f + receiverInstances[receiverIndex].transform.localScale.y/2 + 0.5f + level*2);
		// The lift is the laser formula plus 0.5. For example, y 0, scale 0.5 and level 0 give 0 +
		// 0.25 + 0.25 + 0.5 = 1.
		Vector3 newV = receiverInstances[receiverIndex].transform.position;
		newV.y = newY;
		receiverInstances[receiverIndex].transform.position = newV;

		//Setting values
		((Receiver)receiverInstances[receiverIndex].GetComponent(typeof(Receiver))).tileX = tileX;
		((Receiver)receiverInstances[receiverIndex].GetComponent(typeof(Receiver))).tileZ = tileZ;
		((Receiver)receiverInstances[receiverIndex].GetComponent(typeof(Receiver))).level = level;
		((Receiver)receiverInstances[receiverIndex].GetComponent(typeof(Receiver))).id = receiverIndex;
		((Receiver)receiverInstances[receiverIndex].GetComponent(typeof(Receiver))).laserID = laser;
		((Receiver)receiverInstances[receiverIndex].GetComponent(typeof(Receiver))).SetHintVector(hint);

		tileInstances[tileX, tileZ].Set(level, receiverInstances[receiverIndex]);

		selectorIndex++;
		receiverIndex++;
		receiverActual++;
	}

	/// <summary>
	/// Returns the slot of the first active receiver whose hint has not been shown, or -1 if none
	/// qualifies. Setting i to receiverIndex ends the search early.
	/// </summary>
	public virtual int CanDisplayHint() {
		int returnID = -1;

		for (int i=0; i<receiverIndex; i++)
			if (receiverInstances[i].active)
				if (!((Receiver)receiverInstances[i].GetComponent(typeof(Receiver))).hasShownHint) {
					returnID = i;
					i = receiverIndex;
				}

		return returnID;
	}

	public virtual void ValidateLasers() {
		for (int i=0; i<laserIndex; i++)
			laserInstances[i].isDirty = true;
	}
/*
 *  Board setup and generation	
 */

	private void SetupBoard() {
		// Each tile sits at x = -9.25 + tileX * yDistance / 2 and z = (tileZ - 5) * xDistance. For
		// example, tileX 3 and tileZ 6 land at x = -9.25 + 1.5 * yDistance, z = xDistance.
		float startX = -9.25f;
		
		float distanceHex = boardGeneration.yDistance;
		float distanceX = boardGeneration.xDistance;

		Vector3 startPos = new Vector3(startX, hexField.position.y, 0);

		//Field generation
		for (int i = 0; i < 21; i+=2) {
			// The center row uses the even tileX values 0 to 20 at tileZ 5, which makes eleven
			// tiles.
			tileInstances[i, 5] = new HexTile(tileIndex, startPos);

			//Left more or less
			if (i == 0 || i == 20)
				boardGeneration.CreateHex7(0, 0, 0, startPos.z, startPos.x, 0.25f, 0.75f);
			else if (i == 2 || i == 18)
				boardGeneration.CreateHex7(0, 0, 0, startPos.z, startPos.x, 0.75f, 0.75f);
			else if (i == 4 || i == 16)
				boardGeneration.CreateHex7(0, 0, 0, startPos.z, startPos.x, 0.25f, 0.25f);
			else
				boardGeneration.CreateHex7(0, 0, 0, startPos.z, startPos.x, 0.75f, 0.25f);
			

			startPos.x += distanceHex;
			tileIndex++;
		}

		// Row pair k, for k from 1 to 5, starts k half-tiles right of startX at z = ±k *
		// xDistance. It covers tileX from k in steps of 2 below 21 - k, giving 10, 9, 8, 7 and 6
		// tiles per side and 91 tiles in all.
		float rowStartX = startX + distanceHex/2;
		float rowZ = 1f * distanceX;
		SetupBoardMakeRow(rowStartX, rowZ, 1, 20);

		rowStartX = startX + 2 * (distanceHex/2);
		rowZ = 2 * (distanceX);
		SetupBoardMakeRow(rowStartX, rowZ, 2, 19);

		rowStartX = startX + 3 * (distanceHex/2);
		rowZ = 3 * (distanceX);
		SetupBoardMakeRow(rowStartX, rowZ, 3, 18);

		rowStartX = startX + 4 * (distanceHex/2);
		rowZ = 4 * (distanceX);
		SetupBoardMakeRow(rowStartX, rowZ, 4, 17);

		rowStartX = startX + 5 * (distanceHex/2);
		rowZ = 5 * (distanceX);
		SetupBoardMakeRow(rowStartX, rowZ, 5, 16);

		// The CreateHex7 calls append to boardGeneration's lists. The mesh is cleared and gets its
		// vertices before its triangles, because Unity rejects triangle indices beyond the current
		// vertex count.
		MeshFilter filter = (MeshFilter) hexFieldNew.GetComponent(typeof(MeshFilter));
		filter.mesh.Clear();
		Vector3[] v = boardGeneration.allVertices.ToArray();
		Vector2[] uv = boardGeneration.allUVs.ToArray();
		int[] tri = boardGeneration.allTriangles.ToArray();

		filter.mesh.vertices = v;
		filter.mesh.uv = uv;
		filter.mesh.triangles = tri;
		
		filter.mesh.RecalculateBounds();
		filter.mesh.RecalculateNormals();
	}

	/// <summary>
	/// Fills tileZ 5 + indexFrom at +zValue and tileZ 5 - indexFrom at -zValue for each tileX, and
	/// both sides share the same x and UVs.
	/// </summary>
	private void SetupBoardMakeRow(float startX, float zValue, int indexFrom, int indexTo) {
		float distanceHex = boardGeneration.yDistance;

		//Field generation
		for (int i = indexFrom; i < indexTo; i+=2) {
			// The UV pair depends on the distance from the nearer end of the row. The end tiles
			// get 0.25/0.75, the next 0.75/0.75, the third 0.25/0.25 and the rest 0.75/0.25, the
			// same pattern as the center row.
			float uv1 = 0f;
			float uv2 = 0f;

			//Leftmost and rightmost
			if (i == indexFrom || i == indexTo-1) {
				uv1 = 0.25f;
				uv2 = 0.75f;
			} else if (i == indexFrom+2 || i == indexTo-3) {	//Rows left and right from leftmost and rightmost
				uv1 = 0.75f;
				uv2 = 0.75f;
			} else if (i == indexFrom+4 || i == indexTo-5) {
				uv1 = 0.25f;
				uv2 = 0.25f;
			} else {
				uv1 = 0.75f;
				uv2 = 0.25f;
			}

			//Left side
			tileInstances[i, 5 + indexFrom] = new HexTile(tileIndex, new Vector3(startX, hexField.position.y, zValue));
			boardGeneration.CreateHex7(0, 0, 0, zValue, startX, uv1, uv2);
			tileIndex++;

			//Right side
			tileInstances[i, 5 - indexFrom] = new HexTile(tileIndex, new Vector3(startX, hexField.position.y, -zValue));
			boardGeneration.CreateHex7(0, 0, 0, -zValue, startX, uv1, uv2);
			tileIndex++;

			startX += distanceHex;
		}
	}

	/// <summary>
	/// Writes mirrors, obstacles, pillars, receivers and lasers in that order, each entry ending in
	/// ';'.
	/// </summary>
	public virtual void CalculateLevelString() {
		boardString = "";

		Laser laser = null;
		GameObject o = null;

		bool wasActive;
		string onboard = null;

		//Concatenate the strings of all items with the proper marker
		//Mirrors
		for (int i=0; i<mirrorIndex; i++) {
			o = mirrorInstances[i];
			string type = "M";
			if (o.tag == "MirrorTurnable")
				type = "T";
			else if (o.tag == "MirrorMoveable")
				type = "V";

			// Inactive mirrors are switched on while they are read, because GetComponentInChildren
			// skips components on inactive objects, and are switched back off afterwards.
			wasActive = o.active;
			if (!wasActive)
				o.SetActiveRecursively(true);

			// Turns isOffboard back into the text flag: onboard writes 1 and offboard writes 0,
			// matching SetupLevel's offboard == 0 test.
			onboard = (((Mirror)o.GetComponentInChildren(typeof(Mirror))).isOffboard == false ? "1" : "0");
			boardString += type + "/" + 
				((Mirror)o.GetComponentInChildren(typeof(Mirror))).tileX + "-" + 
					((Mirror)o.GetComponentInChildren(typeof(Mirror))).tileZ + "=" + 
					onboard + "|" + 
					((Mirror)o.GetComponentInChildren(typeof(Mirror))).level + "$" + 
					((Mirror)o.GetComponentInChildren(typeof(Mirror))).transform.eulerAngles.x + "*" + 
					((Mirror)o.GetComponentInChildren(typeof(Mirror))).transform.eulerAngles.y + ";";

			if (!wasActive)
				o.SetActiveRecursively(false);
		}
		//Obstacles
		for (int i=0; i<obstacleIndex; i++) {
			o = obstacleInstances[i];
			// Obstacles always write 1 in the onboard field.
			boardString += "O/" + 
				((Obstacle)o.GetComponent(typeof(Obstacle))).tileX + "-" + 
					((Obstacle)o.GetComponent(typeof(Obstacle))).tileZ + "=" + 
					"1" + "|" + 
					((Obstacle)o.GetComponent(typeof(Obstacle))).level + ";";
		}
		//Pillars
		for (int i=0; i<pillarIndex; i++) {
			o = pillarInstances[i];
			wasActive = o.active;
			if (!wasActive)
				o.SetActiveRecursively(true);

			o.SetActiveRecursively(true);

			onboard = (((Pillar)o.GetComponent(typeof(Pillar))).isOffboard == false ? "1" : "0");
			boardString += "P/" + 
				((Pillar)o.GetComponent(typeof(Pillar))).tileX + "-" + 
					((Pillar)o.GetComponent(typeof(Pillar))).tileZ + "=" + 
					onboard + "|" + 
					((Pillar)o.GetComponent(typeof(Pillar))).level + ";";

			if (!wasActive)
				o.SetActiveRecursively(false);
		}
		//Receivers
		for (int i=0; i<receiverIndex; i++) {
			o = receiverInstances[i];
			// The hint text goes between & and ?, where SetupLevel reads it back for
			// SetHintVector.
			boardString += "R/" +
				((Receiver)o.GetComponent(typeof(Receiver))).tileX + "-" + 
					((Receiver)o.GetComponent(typeof(Receiver))).tileZ + "&" + 
					((Receiver)o.GetComponent(typeof(Receiver))).GetHintVectorString() + "?" + 
					((Receiver)o.GetComponent(typeof(Receiver))).laserID + "|" + 
					((Receiver)o.GetComponent(typeof(Receiver))).level + ";";
		}
		//Lasers
		for (int i=0; i<laserIndex; i++) {
			laser = laserInstances[i];
			boardString += "L/" + 
				laser.tileX + "-" + 
					laser.tileZ + "|" + 
					laser.level + "$" + 
					laser.laserCannon.eulerAngles.x + "*" + 
					laser.transform.eulerAngles.y + "?" + 
					";";
		}
	}
	
	
	//Puts a mirror or pillar back offboard
	public virtual void PutOffboard(Transform o) {
		// Handles only pillars and the three mirror tags. A null transform or any other tag leaves
		// everything unchanged, including the selection.
		if (o != null)
			if (o.tag == "Pillar" || o.tag == "Mirror" || o.tag == "MirrorTurnable" || o.tag == "MirrorMoveable") {
				//Throw back to offboard
				//Remember its offboard index depending on its type (e.g. each item type has its own array for push/pop). Index is index in scene not array!
				if (o.tag == "Pillar") {
					// The pushed id is the instance slot, the same number SetupPillar and
					// SetupMirror push, so every stack holds slot numbers.
					if (((Pillar)o.GetComponent(typeof(Pillar))).level == 0)
						offboardIndexPillar1.Push(((Pillar)o.GetComponent(typeof(Pillar))).id);
					else if (((Pillar)o.GetComponent(typeof(Pillar))).level == 1)
						offboardIndexPillar2.Push(((Pillar)o.GetComponent(typeof(Pillar))).id);
					else if (((Pillar)o.GetComponent(typeof(Pillar))).level == 2)
						offboardIndexPillar3.Push(((Pillar)o.GetComponent(typeof(Pillar))).id);
					((Pillar)o.GetComponent(typeof(Pillar))).SetInactive();
				} else if (o.tag == "Mirror") {
					offboardIndexMirror120.Push(((Mirror)o.GetComponentInChildren(typeof(Mirror))).id);
					((Mirror)o.GetComponentInChildren(typeof(Mirror))).SetInactive();
				} else if (o.tag == "MirrorTurnable") {
					offboardIndexMirror180.Push(((Mirror)o.GetComponentInChildren(typeof(Mirror))).id);
					((Mirror)o.GetComponentInChildren(typeof(Mirror))).SetInactive();
				} else if (o.tag == "MirrorMoveable") {
					offboardIndexMirror60.Push(((Mirror)o.GetComponentInChildren(typeof(Mirror))).id);
					((Mirror)o.GetComponentInChildren(typeof(Mirror))).SetInactive();
				}
				
				gI.Deselect();
			}
	}

	/// <summary>
	/// Extra shots are undoCount + 1 minus one per three receivers, rounded up, clamped to 0..4 and
	/// then flipped to 5..1. For example, 0 undos and 3 receivers give 1 - 1 = 0, rating 5; 2 undos
	/// and 4 receivers give 3 - 2 = 1, rating 4.
	/// </summary>
	public virtual float CalculateRating() {
		float rating = ((float)undoCount + 1) - Mathf.Ceil(receiverIndex/3f);	//minimal 1 beam/undo for one receiver rating
		if (rating < 0) rating = 0;
		if (rating > 4) rating = 4;
		rating = 5 - rating;	// rating is measured bottom-up but icon calculation is top-down
		return rating;
	}

	/// <summary>
	/// Replaces all six stacks with empty ones, dropping slot numbers from the previous level.
	/// </summary>
	public virtual void ResetOffboardIndices() {
		offboardIndexMirror60 = new Array();
		offboardIndexMirror120 = new Array();
		offboardIndexMirror180 = new Array();
		offboardIndexPillar1 = new Array();
		offboardIndexPillar2 = new Array();
		offboardIndexPillar3 = new Array();
	}
	
	/// <summary>
	/// A mirror or receiver value of -1 marks that part as absent, which is what PerformUndo tests.
	/// </summary>
	public virtual void AddUndo (int laser, int mirror, int receiver, bool cross) {
		undoIndex++;	//Add +1 to the index una Undo consits for every change -> Stack
		undo[undoIndex] = new Undo(laser, mirror, receiver, cross);
	}
	
	public virtual void AddUndo (int laser, int mirror, int receiver) {
		AddUndo(laser, mirror, receiver, false);
	}
	
	/// <summary>
	/// Pops entries from the top recursively. A mirror entry with steps left undoes its laser's
	/// last shot and costs one step. A cross-connected mirror entry reached with no steps left
	/// grants one more step. A receiver entry is restored at no cost. Anything else, or an empty
	/// stack, stops. For example, with the stack [mirror, receiver, receiver] and steps 1, both
	/// receivers are restored, then the mirror shot is undone, leaving undoIndex at -1.
	/// </summary>
	public virtual void PerformUndo (int steps) {	//Steps are needed if triggered by undoCross
		if (undoIndex != -1) {	// first case: mirror hit
			if (undo[undoIndex].mirrorID != -1 && steps > 0) {
				laserInstances[undo[undoIndex].laserID].UndoLastShot(undo[undoIndex].crossConnected);	// restoring occured beam path and returns if beam was direct (no reflection)
				undoIndex--;
				undoCount++;	// needed for final rating calculation
				PerformUndo(steps - 1);
			// second case: cross
			} else if (undo[undoIndex].mirrorID != -1 && steps == 0 && undo[undoIndex].crossConnected)
				PerformUndo(1);
			// third case: restoring receivers
			else if (undo[undoIndex].receiverID != -1) {
				((Receiver)receiverInstances[undo[undoIndex].receiverID].GetComponent(typeof(Receiver))).Restore();
				undoIndex--;
				PerformUndo(steps);
			}
		}
	}
}
