/*
 * Drives one GUITexture button with two modes chosen by SetMode, which also swaps its texture:
 * mode 0 undoes one step and mode 1 advances to the next level. Its alpha doubles as state: Update
 * sets 0.5 while Game has an undo entry (undoIndex >= 0) and 0.1 when undoIndex is -1, and an undo
 * click counts only at 0.5. Clicks arrive through IsButtonClicked and are ignored while gameMode
 * is "dialog".
 */
using UnityEngine;


public class ContinueButton : MonoBehaviour
{
    
    public Texture2D[] textures;
    
    private Game g;
    
    private GameInput gI;
    
    private State state;
    
    private GUITexture continueButton;
    
    private PauseButton pauseButton;
    
    private Vector3 initialScale;
    
    private int mode;
    
    public virtual void Awake()
    {
        g = GameObject.Find("/Game").GetComponent("Game") as Game;
        gI = GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
        pauseButton = GameObject.Find("/PauseButton").GetComponent("PauseButton") as PauseButton;
        continueButton = this.GetComponent("GUITexture") as GUITexture;
        initialScale = continueButton.transform.localScale;
        // Starts dimmed and in undo mode.
        this.DimOut();
        this.SetMode(0);
    }
    
    public virtual void Start()
    {
        state = GameObject.Find("/State(Clone)").GetComponent("State") as State;
    }
    
    public virtual void Update()
    {
        // The alpha checks make Update change the colour only on a transition instead of rewriting
        // it every frame.
        if (continueButton.color.a == 0.1f && g.undoIndex >= 0)
        {
            this.DimIn();
        }
        else
        {
            if (continueButton.color.a == 0.5f && g.undoIndex == -1)
            {
                this.DimOut();
            }
        }
    }
    
    public virtual bool IsButtonClicked(Vector2 touchPosition)
    {
        bool isClicked;
        if (state.gameMode != "dialog" && mode == 1)
        {
            if (continueButton.HitTest(touchPosition))
            {
                state.PlaySound(5);
                // Increments state.level first, then sets up the level at the new index and shows
                // an interstitial.
                ++state.level;
                g.SetupLevel(state.levels[state.level]);
                state.ShowInterstitial();
                isClicked = true;
            }
            else
            {
                isClicked = false;
            }
        }
        else
        {
            if (state.gameMode != "dialog" && mode == 0)
            {
                // The 0.5 alpha check makes a tap on the dimmed button do nothing.
                if (continueButton.color.a == 0.5f && continueButton.HitTest(touchPosition))
                {
                    state.PlaySound(5);
                    g.PerformUndo(1);
                    isClicked = true;
                }
                else
                {
                    isClicked = false;
                }
            }
            else
            {
                isClicked = false;
            }
        }
        return isClicked;
    }
    
    public virtual void SetMode(int id)
    {
        // id indexes textures directly, so textures needs an entry for every mode used.
        continueButton.texture = textures[id];
        mode = id;
    }
    
    public virtual void DimIn()
    {
        float alpha = 0.5f;
        Color color = continueButton.color;
        color.a = alpha;
        continueButton.color = color;
    }
    
    public virtual void DimOut()
    {
        float alpha = 0.1f;
        Color color = continueButton.color;
        color.a = alpha;
        continueButton.color = color;
    }
}
