/*
 * Drives six add-item buttons, three mirror kinds and three pillar kinds, plus the editor GUI.
 * SetupAddItemButtons takes the counts from Game's offboard index stacks. IsAddItemButtonClicked
 * only records which button and finger were hit. The next Update then pops an instance id from the
 * matching stack, activates that mirror or pillar and hands its Selector to GameInput to start a
 * drag. OnGUI draws the level-string field and, in the Windows editor, a build-mode toggle that
 * turns obstacle and receiver selectors on or off.
 */
using UnityEngine;

[System.Serializable]
public class GUILogic : MonoBehaviour {
	
	private Game g;
	private GameInput gI;
	
	private GUIText mirrorFrom;
	private GUIText mirrorTo;
	
	private GUIText angleDisplayX;
	private GUIText angleDisplayY;
	
	
	private GUITexture[] addItemButtons;
	/// <summary>
	/// Indices 0 to 5 follow the same order in addItemButtons, addItemCountText, addItemCount and
	/// the switch in Update: Mirror60, Mirror120, Mirror180, then Pillar1, Pillar2, Pillar3.
	/// </summary>
	private int[] addItemCount = new int[6];
	private GUIText[] addItemCountText;
	
	/// <summary>
	/// -1 means no button click is waiting to be handled.
	/// </summary>
	private int currentButtonClicked = -1;
	private int currentFinger;
	
	private int mirrorUsedCountGoal = -1;
	private int mirrorUsedCountCurrent = -1;
	
	
	public virtual void Awake () {
		g = GameObject.Find("/Game").GetComponent(typeof(Game)) as Game;
		gI = GameObject.Find("/GameInput").GetComponent(typeof(GameInput)) as GameInput;
		
		angleDisplayX = GameObject.Find("/AngleX").GetComponent("GUIText") as GUIText;
		angleDisplayY = GameObject.Find("/AngleY").GetComponent("GUIText") as GUIText;
		
		angleDisplayX.text = string.Empty;
		angleDisplayY.text = string.Empty;
		
		addItemButtons = new GUITexture[6];
		addItemButtons[0] = GameObject.Find("AddItemMirror60").GetComponent(typeof(GUITexture)) as GUITexture;
		addItemButtons[1] = GameObject.Find("AddItemMirror120").GetComponent(typeof(GUITexture)) as GUITexture;
		addItemButtons[2] = GameObject.Find("AddItemMirror180").GetComponent(typeof(GUITexture)) as GUITexture;
		addItemButtons[3] = GameObject.Find("AddItemPillar1").GetComponent(typeof(GUITexture)) as GUITexture;
		addItemButtons[4] = GameObject.Find("AddItemPillar2").GetComponent(typeof(GUITexture)) as GUITexture;
		addItemButtons[5] = GameObject.Find("AddItemPillar3").GetComponent(typeof(GUITexture)) as GUITexture;		
		
		addItemCountText = new GUIText[6];
		addItemCountText[0] = GameObject.Find("AddItemCountMirror60").GetComponent(typeof(GUIText)) as GUIText;
		addItemCountText[1] = GameObject.Find("AddItemCountMirror120").GetComponent(typeof(GUIText)) as GUIText;
		addItemCountText[2] = GameObject.Find("AddItemCountMirror180").GetComponent(typeof(GUIText)) as GUIText;
		addItemCountText[3] = GameObject.Find("AddItemCountPillar1").GetComponent(typeof(GUIText)) as GUIText;
		addItemCountText[4] = GameObject.Find("AddItemCountPillar2").GetComponent(typeof(GUIText)) as GUIText;
		addItemCountText[5] = GameObject.Find("AddItemCountPillar3").GetComponent(typeof(GUIText)) as GUIText;
	}
	
	public virtual void Update () {
		// A recorded click is used only once, because currentButtonClicked goes back to -1 after
		// its single pop.
		if (currentButtonClicked != -1) {
			int id = 0;
			// Mirrors are activated through their child Mirror component and pillars through the
			// Pillar on the instance root; in both cases GameInput gets the Selector found among
			// the children.
			switch (currentButtonClicked) {
				case 0:
					id = (int)g.offboardIndexMirror60.Pop();
					g.mirrorInstances[id].SetActiveRecursively(true);
					(g.mirrorInstances[id].GetComponentInChildren(typeof(Mirror)) as Mirror).SetActive();
					gI.StartDragOnBoard(currentFinger, g.mirrorInstances[id].GetComponentInChildren(typeof(Selector)) as Selector);
					break;
				case 1:
					id = (int)g.offboardIndexMirror120.Pop();
					g.mirrorInstances[id].SetActiveRecursively(true);
					(g.mirrorInstances[id].GetComponentInChildren(typeof(Mirror)) as Mirror).SetActive();
					gI.StartDragOnBoard(currentFinger, g.mirrorInstances[id].GetComponentInChildren(typeof(Selector)) as Selector);
					break;
				case 2:
					id = (int)g.offboardIndexMirror180.Pop();
					g.mirrorInstances[id].SetActiveRecursively(true);
					(g.mirrorInstances[id].GetComponentInChildren(typeof(Mirror)) as Mirror).SetActive();
					gI.StartDragOnBoard(currentFinger, g.mirrorInstances[id].GetComponentInChildren(typeof(Selector)) as Selector);
					break;
				case 3:
					id = (int)g.offboardIndexPillar1.Pop();
					g.pillarInstances[id].SetActiveRecursively(true);
					(g.pillarInstances[id].GetComponent(typeof(Pillar)) as Pillar).SetActive();
					gI.StartDragOnBoard(currentFinger, g.pillarInstances[id].GetComponentInChildren(typeof(Selector)) as Selector);
					break;
				case 4:
					id = (int)g.offboardIndexPillar2.Pop();
					g.pillarInstances[id].SetActiveRecursively(true);
					(g.pillarInstances[id].GetComponent(typeof(Pillar)) as Pillar).SetActive();
					gI.StartDragOnBoard(currentFinger, g.pillarInstances[id].GetComponentInChildren(typeof(Selector)) as Selector);
					break;
				case 5:
					id = (int)g.offboardIndexPillar3.Pop();
					g.pillarInstances[id].SetActiveRecursively(true);
					(g.pillarInstances[id].GetComponent(typeof(Pillar)) as Pillar).SetActive();
					gI.StartDragOnBoard(currentFinger, g.pillarInstances[id].GetComponentInChildren(typeof(Selector)) as Selector);
					break;
				default:
					break;
			}

			// The local count drops by one, say from 3 to 2. Every button is then dimmed with its
			// number hidden until SetupAddItemButtons reads the stacks again.
			addItemCount[currentButtonClicked] = addItemCount[currentButtonClicked] - 1;
			currentButtonClicked = -1;
			DimAddItemButtons();
		}
	}
	
	public virtual void SetupAddItemButtons () {
		addItemCount[0] = g.offboardIndexMirror60.length;
		addItemCount[1] = g.offboardIndexMirror120.length;
		addItemCount[2] = g.offboardIndexMirror180.length;
		addItemCount[3] = g.offboardIndexPillar1.length;
		addItemCount[4] = g.offboardIndexPillar2.length;
		addItemCount[5] = g.offboardIndexPillar3.length;		
		
		BlendAddItemButtons();
	}
	
	/// <summary>
	/// Buttons are checked in index order and the first hit with a count above zero wins, so a
	/// button whose count is 0 is never recorded.
	/// </summary>
	public virtual bool IsAddItemButtonClicked (Vector2 touchPosition, int finger) {
		for (int i = 0; i < 6; i++) {
			if (addItemButtons[i].HitTest(touchPosition) && addItemCount[i] > 0) {
				currentButtonClicked = i;
				currentFinger = finger;
				return true;
			}
		}
		return false;
	}
	
	private void DimAddItemButtons () {
		for (int i=0; i<6; i++) {
			DimAddItemButton(i);
		}
	}
	
	private void DimAddItemButton (int id) {
		Color c = addItemButtons[id].color;
		c.a = 0.1f;
		addItemButtons[id].color = c;
		addItemCountText[id].text = string.Empty;	
	}
	
	private void BlendAddItemButtons () {
		for (int i=0; i<6; i++) {
			BlendAddItemButton(i);
		}
	}
	
	/// <summary>
	/// A button with stock is drawn half-opaque (alpha 0.5) with its count shown; one at 0 gets the
	/// dimmed look, alpha 0.1 and no text.
	/// </summary>
	private void BlendAddItemButton (int id) {
		if (addItemCount[id] > 0) {
			Color c = addItemButtons[id].color;
			c.a = 0.5f;
			addItemButtons[id].color = c;
			addItemCountText[id].text = string.Empty + addItemCount[id];
		} else {
			Color c = addItemButtons[id].color;
			c.a = 0.1f;
			addItemButtons[id].color = c;
			addItemCountText[id].text = string.Empty;				
		}
	}
	
	public virtual void OnGUI () {
		if (g.editorMode) {
			// The field is drawn on every GUI pass, but SetupLevel runs only when an edit actually
			// changes the string, not on each repaint.
			string guiBoardString = GUI.TextField(new Rect(300,10,200,20), g.boardString);
			if (GUI.changed && g.boardString != guiBoardString) {
				g.SetupLevel(guiBoardString);
			}
			if (GUI.Button(new Rect(300,50,100,30), "GetSetup")) {
				g.CalculateLevelString();
			}		
		}
		
		// The toggle exists only in the Windows editor. There editorMode follows it on every OnGUI
		// call, and each call sets the selectors of the first obstacleIndex obstacles and
		// receiverIndex receivers to match, overriding any other change to editorMode.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			if (GUI.Toggle(new Rect(350, 450, 100, 50), g.editorMode, "BuildMode")) {
				g.editorMode = true;
				for(int i=0; i<g.obstacleIndex; i++) {
					((g.obstacleInstances[i].GetComponent(typeof(Obstacle)) as Obstacle).selector).gameObject.active = true;				
				}				
				for(int i=0; i<g.receiverIndex; i++) {
					((g.receiverInstances[i].GetComponent(typeof(Receiver)) as Receiver).selector).gameObject.active = true;				
				}
			} else {
				// Leaving build mode blanks the angle labels, since Editor stops updating them
				// once editorMode is off.
				g.editorMode = false;
				angleDisplayX.text = string.Empty;
				angleDisplayY.text = string.Empty;	
				
				for(int i=0; i<g.obstacleIndex; i++) {
					((g.obstacleInstances[i].GetComponent(typeof(Obstacle)) as Obstacle).selector).gameObject.active = false;				
				}				
				for(int i=0; i<g.receiverIndex; i++) {
					((g.receiverInstances[i].GetComponent(typeof(Receiver)) as Receiver).selector).gameObject.active = false;				
				}								
			}
		}
	}
}
