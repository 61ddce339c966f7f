/*
 * Watches for touch slot 0 landing on this object's GUITexture and, when it does, plays sound 5
 * through the shared State and loads scene index 3.
 */
using UnityEngine;


public class AboutButton : MonoBehaviour
{
    
    private Game g;
    
    private GameInput gI;
    
    private State state;
    
    private GUITexture aboutButton;
    
    public virtual void Awake()
    {
        gI = GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
        aboutButton = this.GetComponent("GUITexture") as GUITexture;
    }
    
    public virtual void Start()
    {
        // Runs in Start, after every object's Awake, when the State object is looked up.
        state = GameObject.Find("/State(Clone)").GetComponent("State") as State;
    }
    
    public virtual void Update()
    {
        if (gI.isTouchDown[0] && aboutButton.HitTest(gI.touchPosition[0]))
        {
            state.PlaySound(5);
            Application.LoadLevel(3);
        }
    }
}
