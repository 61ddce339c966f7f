/*
 * When touch slot 0 goes down on this object's GUITexture, plays sound 5 and asks the State's
 * jniBridge to buy product 0; only the first touch is checked.
 */
using UnityEngine;


public class BuyProductButton : MonoBehaviour
{
    
    private Game g;
    
    private GameInput gI;
    
    private State state;
    
    private GUITexture buyProductButton;
    
    public virtual void Awake()
    {
        gI = GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
        buyProductButton = this.GetComponent("GUITexture") as GUITexture;
    }
    
    public virtual void Start()
    {
        // Runs in Start, after every object's Awake, when the State object is looked up.
        state = GameObject.Find("/State(Clone)").GetComponent("State") as State;
    }
    
    public virtual void Update()
    {
        if (gI.isTouchDown[0] && buyProductButton.HitTest(gI.touchPosition[0]))
        {
            state.PlaySound(5);
            state.jniBridge.BuyProduct(0);
        }
    }
}
