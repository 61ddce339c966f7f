/*
 * A back or quit button whose image and action depend on the game mode at startup: mode 0 on level
 * select, mode 1 during play. A touch sets shallQuit; during play it returns to level select after
 * saving the level through Game, and on level select it quits the application.
 */
using UnityEngine;

[System.Serializable]
public class PauseButton : MonoBehaviour {
	
	public Texture2D[] textures;

	private Game g;
	private GameInput gI;
	private State state;
	private GUITexture pauseButton;
	private bool shallQuit;
	private int mode;
	
	public void Awake() {
		gI = GameObject.Find("/GameInput").GetComponent(typeof(GameInput)) as GameInput;
		pauseButton = GetComponent(typeof(GUITexture)) as GUITexture;
	}
	
	public void Start() {
		state = GameObject.Find("/State(Clone)").GetComponent(typeof(State)) as State;
		
		if (state.gameMode == "levelselect") {
			SetMode(0);
		}
		else if (state.gameMode == "play") {
			SetMode(1);
			g = GameObject.Find("/Game").GetComponent(typeof(Game)) as Game;
		}
	}
	
	public void Update () {
		if (state.gameMode != "dialog") {
			if (gI.isTouchDown[0] && pauseButton.HitTest(gI.touchPosition[0])) {
				shallQuit = true;
				state.PlaySound(5);
			}
			
			if (shallQuit && state.gameMode == "play") {
				state.gameMode = "levelselect";
				// Game is only looked up in play mode, and this mode check keeps it from being
				// used when unset.
				if (mode == 1)
					g.PersistLevelString();
				state.HideAd();
				Application.LoadLevel(1);
			}
			
			else if (shallQuit && state.gameMode == "levelselect") {
				Application.Quit();	
			}
		}
	}

	public void SetMode(int id) {
		mode = id;
		pauseButton.texture = textures[id];
	}
}
