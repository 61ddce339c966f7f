/*
 * Drives tutorial hints and dialogs. Awake finds scene objects by path and hides both hint hands.
 * Start gets the state object and reads the last tutorial dialog ID from PlayerPrefs. Each frame,
 * Update shows or moves the hint hands based on the current level and game mode. On level 3, a
 * step counter waits for mirror placements before it moves the hint. DisplayTutorial resets that
 * counter and passes a range of dialog IDs to the dialog box.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Tutorial : MonoBehaviour {
		
		private State state;
		private GameInput gI;
		private Game g;
		private DialogBox dialogBox;
		
		private int lastTutorialDialogID;
		
		private GameObject hintHand;
		private GameObject hintHand2D;
		
		private CameraMove mainCamera;
		
		private bool hintHand2DOff;
		
		private Mirror mirrorRef;
		private int step;
		
		public virtual void Awake() {
			g = GameObject.Find("/Game").GetComponent(typeof(Game)) as Game;
			gI = GameObject.Find("/GameInput").GetComponent(typeof(GameInput)) as GameInput;
			dialogBox = GameObject.Find("/DialogBox").GetComponent(typeof(DialogBox)) as DialogBox;
			mainCamera = GameObject.Find("/Main Camera").GetComponent(typeof(CameraMove)) as CameraMove;
			
			hintHand = GameObject.Find("/HintHand");
			hintHand2D = GameObject.Find("/HintHand2D");
			hintHand.active = false;
			hintHand2D.active = false;
		}
		
		public virtual void Start() {
			// Update reads state every frame. This lookup must find the cloned State object before
			// the first Update.
			state = GameObject.Find("/State(Clone)").GetComponent(typeof(State)) as State;
			
			lastTutorialDialogID = PlayerPrefs.GetInt(State.lastDialog, 0);
		}
		
		public virtual void Update(){
			if (state.level == 0 && state.gameMode == "play") {
				if (!hintHand.active) {
					hintHand.active = true;
					(hintHand.GetComponent(typeof(HintHand)) as HintHand).Set(new Vector3(-7f, 4f, 0f), new Vector3(1f, 4f, 0f), new Vector3(-5f, 2f, 0f));
				}
			} else if (state.level == 1 && state.gameMode == "play") {
				if (!hintHand.active) {
					hintHand.active = true;
					(hintHand.GetComponent(typeof(HintHand)) as HintHand).Set(new Vector3(0f, 4f, 9f), new Vector3(0f, 4f, 0f), new Vector3(0f, 2f, 7f));
				}
				// The 2D hand is shown once. After the camera joystick is touched, hintHand2DOff
				// keeps the hand hidden until a level win clears the flag.
				if (!hintHand2D.active && !hintHand2DOff) {
					hintHand2D.active = true;
					(hintHand2D.GetComponent(typeof(HintHand2D)) as HintHand2D).Set(new Vector3(0f, 0f, 3f), new Vector2(150f, 25f));
				} else if (mainCamera.isJoystickTouched) {
					hintHand2D.active = false;
					hintHand2DOff = true;
				}
			} else if (state.level == 3) {
				// Each branch advances step once, when its condition is met. Step 0 fires on the
				// first level 3 frame, and DisplayTutorial resets step to 0.
				if (step == 0) {
					hintHand2D.active = true;
					(hintHand2D.GetComponent(typeof(HintHand2D)) as HintHand2D).Set(new Vector3(1f, 1f, 3f), new Vector2(-360f, -110f), 1);
					step++;
				} else if (step == 1 && g.offboardIndexMirror180.length == 1 && gI.dragged == null) {
					hintHand2D.active = false;
					hintHand2DOff = true;
					hintHand.active = true;
					(hintHand.GetComponent(typeof(HintHand)) as HintHand).Set(new Vector3(-6.5f, 2.5f, -6.5f), new Vector3(-4.5f, 0.5f, -6.5f));
					// Picks the first active mirror that is not offboard. Setting i to mirrorIndex
					// ends the loop early.
					for (int i = 0; i < g.mirrorIndex; i++) {
						if (g.mirrorInstances[i].active && !(g.mirrorInstances[i].GetComponentInChildren(typeof(Mirror)) as Mirror).isOffboard) {
							mirrorRef = g.mirrorInstances[i].GetComponentInChildren(typeof(Mirror)) as Mirror;
							i = g.mirrorIndex;
						}
					}
					step++;
				} else if (step == 2 && mirrorRef.tileX == 6 && mirrorRef.tileZ == 1) {
					hintHand.active = false;
					hintHand2D.active = true;
					(hintHand2D.GetComponent(typeof(HintHand2D)) as HintHand2D).Set(new Vector3(1f, 1f, 3f), new Vector2(-360f, -110f), 1);
					step++;
				} else if (step == 3 && g.offboardIndexMirror180.length == 0 && gI.dragged == null) {
					hintHand2D.active = false;
					hintHand2DOff = true;
					hintHand.active = true;
					(hintHand.GetComponent(typeof(HintHand)) as HintHand).Set(new Vector3(6.5f, 2.5f, -6.5f), new Vector3(4.5f, 0.5f, -6.5f));
					// Unlike the earlier search, any active mirror qualifies here, whether or not
					// it is offboard.
					for (int i2 = 0; i2 < g.mirrorIndex; i2++) {
						if (g.mirrorInstances[i2].active) {
							mirrorRef = g.mirrorInstances[i2].GetComponentInChildren(typeof(Mirror)) as Mirror;
							i2 = g.mirrorIndex;
						}
					}
					step++;
				} else if (step == 4 && mirrorRef.tileX == 14 && mirrorRef.tileZ == 1) {
					hintHand.active = false;
					step++;
				}
			}
			
			// Runs on every level. Clearing hintHand2DOff lets the next level show the 2D hand
			// again.
			if (g.isLevelWon) {
				hintHand.active = false;
				hintHand2D.active = false;
				hintHand2DOff = false;
			}
		}
		
		public virtual void DisplayTutorial() {
			step = 0;
			
			// Levels with no case show no dialog. Levels -1 and 0 share IDs 0 to 2; level 3, for
			// example, passes 6 and 8.
			switch (state.level) {
				case -1: DisplayDialog(0,2);break;
				
				case 0: DisplayDialog(0,2);break;
				case 1: DisplayDialog(3,4);break;
				case 2: DisplayDialog(5,5);break;
				case 3: DisplayDialog(6,8);break;
				case 4: DisplayDialog(9,10);break;
				
				case 5: DisplayDialog(12,13);break;
				case 6: DisplayDialog(14,16);break;
				case 9: DisplayDialog(17,19);break;
				case 12: DisplayDialog(20,20);break;
				case 14: DisplayDialog(21,23);break;
			}
			
		}
		
		public virtual void DisplayDialog(int startID, int endID) {
			dialogBox.SetTutorial(startID, endID);
		}
		
		public virtual int GetLastTutorialID() {
			return lastTutorialDialogID;
		}
		
		/// <summary>
		/// Writes to PlayerPrefs under the same key that Start reads, so the ID is kept across
		/// sessions.
		/// </summary>
		public virtual void SetLastTutorialID(int id) {
			lastTutorialDialogID = id;
			PlayerPrefs.SetInt(State.lastDialog, id);
		}
}
