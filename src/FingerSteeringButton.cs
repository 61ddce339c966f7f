/*
 * Toggles between steering methods 0 and 1 when the first touch lands on this GUITexture outside
 * dialog mode: it swaps its own texture, sets the joystick button to the opposite texture, stores
 * the method in State, plays sound 5 and shows a note for the new method. State is looked up in
 * Start, after the Awake lookups, so Update relies on Start having run.
 */
using UnityEngine;

[System.Serializable]
	public class FingerSteeringButton : MonoBehaviour { 
	public Texture2D[] textures;
	
	private GameInput gI;
	private State state;
	
	private GUITexture fingerSteeringButton;
	private JoystickSteeringButton joystickSteeringButton;
	
	public virtual void Awake () {
		gI = GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
		fingerSteeringButton = GetComponent(typeof(GUITexture)) as GUITexture;
		joystickSteeringButton = GameObject.Find("/JoystickSteeringButton").GetComponent(typeof(JoystickSteeringButton)) as JoystickSteeringButton;
	}
	
	public virtual void Start () {
	 	state = GameObject.Find("/State(Clone)").GetComponent(typeof(State)) as State;
	 	// textures[1] marks method 1 as active, matching the toggle in Update.
	 	fingerSteeringButton.texture = (state.steeringMethod != 0) ? textures[1] : textures[0];
	}
	
	public virtual void Update() {
		if (state.gameMode != "dialog") {
			if (gI.isTouchDown[0] && fingerSteeringButton.HitTest(gI.touchPosition[0])) { 
				state.PlaySound(5);    
		   		if (fingerSteeringButton.texture == textures[0]) {
		   			fingerSteeringButton.texture = textures[1];
		   			joystickSteeringButton.SwitchTexture(0);
		   			state.SetSteeringMethod(1);
		   			
		   			gI.CreateNote(state.GetDialog(40));
		   		} else {
		   			fingerSteeringButton.texture = textures[0];
		   			joystickSteeringButton.SwitchTexture(1);
		   			state.SetSteeringMethod(0);
		   			
		   			gI.CreateNote(state.GetDialog(41));
		   		}   	
		   	}   	
		}
	}
	
	public virtual void SwitchTexture (int type) {
		fingerSteeringButton.texture = textures[type];	
	}	
}
