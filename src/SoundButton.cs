/*
 * Toggles game sound when the first touch hits this GUI texture, except in dialog mode.
 * textures[0] means sound on and textures[1] means off. Turning sound off also switches the music
 * button's texture off, and each toggle shows a note.
 */
using UnityEngine;

[System.Serializable]
public class SoundButton : MonoBehaviour {
	public Texture2D[] textures;
	
	private GameInput gI;
	private State state;
	private GUITexture soundButton;
	private MusicButton musicButton;
	
	public virtual void Awake() {
		gI = GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
		soundButton = this.GetComponent(typeof(GUITexture)) as GUITexture;
		musicButton = GameObject.Find("/MusicButton").GetComponent(typeof(MusicButton)) as MusicButton;
	}
	
	public virtual void Start() {
		// Found by its clone name, so a State clone must exist before this Start runs.
		state = GameObject.Find("/State(Clone)").GetComponent(typeof(State)) as State;
		if(state.isSoundOn == true) {
			soundButton.texture = textures[0];
		}
		else {
			soundButton.texture = textures[1];
		}
	}

	public virtual void Update() {
		if(state.gameMode != "dialog") {
			if(gI.isTouchDown[0] == true && soundButton.HitTest(gI.touchPosition[0])) {
				state.PlaySound(5);
				state.SwitchSound();
				// The shown texture, not state.isSoundOn, decides the direction, so both must
				// match, as Start sets them.
				if(soundButton.texture == textures[0]) {
					soundButton.texture = textures[1];
					musicButton.SwitchTextureOff();
					gI.CreateNote(state.GetDialog(44));
				}
				else {
					soundButton.texture = textures[0];
					gI.CreateNote(state.GetDialog(45));
				}
			} 
		}
	}
}
