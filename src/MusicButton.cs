/*
 * Toggles background music when its GUI texture is touched and keeps the button image in step with
 * the shared State object, where texture 0 means music on and texture 1 means off. Awake caches
 * the input and texture, Start reads the current music setting, and Update ignores touches while a
 * dialog is open.
 */
using UnityEngine;

[System.Serializable]
public class MusicButton : MonoBehaviour {
	
	public Texture2D[] textures;
	
	private GameInput gI;
	private State state;
	private GUITexture musicButton;
	
	public void Awake() {
		gI = GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
		musicButton = GetComponent(typeof(GUITexture)) as GUITexture;
	}
	
	public void Start() {
		state = GameObject.Find("/State(Clone)").GetComponent(typeof(State)) as State;
		if (state.isMusicOn)
			musicButton.texture = textures[0];
		else
			musicButton.texture = textures[1];
	}
	
	public void Update () {
		if (state.gameMode != "dialog" && gI.isTouchDown[0] && musicButton.HitTest(gI.touchPosition[0])) {
			state.PlaySound(5);
			state.SwitchMusic();
			if (musicButton.texture == textures[0]) {
				musicButton.texture = textures[1];
				gI.CreateNote(state.GetDialog(42));
			}
			else {
				musicButton.texture = textures[0];
				gI.CreateNote(state.GetDialog(43));				
			}
		}
	}
	
	/// <summary>
	/// Shows the off image without changing the music setting held in State.
	/// </summary>
	public void SwitchTextureOff() {
		musicButton.texture = textures[1];
	}
}
