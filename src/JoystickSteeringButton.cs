/*
 * Toggles between two steering methods when touch 0 lands on this GUITexture button. The texture
 * marks the current method and is kept in step with the finger-steering button: each press flips
 * this texture, calls SwitchTexture on the other button with the opposite index, stores the method
 * in State and shows a note. Start reads the stored method to pick the first texture, so State's
 * object must exist by then.
 */
using System;

[Serializable()]
public class JoystickSteeringButton : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D[] textures;

    private GameInput gI;

    private State state;

    private UnityEngine.GUITexture joystickSteeringButton;

    private FingerSteeringButton fingerSteeringButton;

    public virtual void Awake()
    {
        this.gI = (GameInput)(UnityEngine.GameObject.Find("/GameInput").GetComponent("GameInput"));
        this.joystickSteeringButton = (UnityEngine.GUITexture)transform.GetComponent(typeof(UnityEngine.GUITexture));
        this.fingerSteeringButton = (FingerSteeringButton)(UnityEngine.GameObject.Find("/FingerSteeringButton").GetComponent(typeof(FingerSteeringButton)));
    }

    public virtual void Start()
    {
        this.state = (State)(UnityEngine.GameObject.Find("/State(Clone)").GetComponent(typeof(State)));
        // Steering method 0 shows textures[1] and any other value textures[0], the same pairing
        // the toggle below keeps.
        this.joystickSteeringButton.texture = this.state.steeringMethod != 0 ? this.textures[0] : this.textures[1];
    }

    public virtual void Update()
    {
        // Only touch 0 is checked, and never while a dialog is open.
        if (this.state.gameMode != "dialog" && this.gI.isTouchDown[0] && this.joystickSteeringButton.HitTest(this.gI.touchPosition[0]))
        {
            this.state.PlaySound(5);
            if (this.joystickSteeringButton.texture == this.textures[0])
            {
                this.joystickSteeringButton.texture = this.textures[1];
                this.fingerSteeringButton.SwitchTexture(0);
                this.state.SetSteeringMethod(0);
                this.gI.CreateNote(this.state.GetDialog(41));
            }
            else
            {
                this.joystickSteeringButton.texture = this.textures[0];
                this.fingerSteeringButton.SwitchTexture(1);
                this.state.SetSteeringMethod(1);
                this.gI.CreateNote(this.state.GetDialog(40));
            }
        }
    }

    public virtual void SwitchTexture(int type)
    {
        this.joystickSteeringButton.texture = this.textures[type];
    }
}
