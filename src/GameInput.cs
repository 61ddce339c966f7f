/*
 * Turns mouse or touch input into board actions for a Unity puzzle game in which mirrors, pillars
 * and lasers sit on a tile grid. Update gathers up to two touch points (or the mouse as touch 0)
 * into per-finger arrays each frame. It then runs a down, move and up phase for each finger. On
 * touch down it raycasts to start a drag through StartDrag or to change the editor selection.
 * While the finger moves, UpdateDrag (moving a mirror or pillar) or UpdateAim (drawing an aim line
 * from a laser or mirror) runs. On touch up it makes one last update and calls DropDrag. These
 * methods share the latest raycast result in hit, the resolved tile in hitTileX and hitTileZ, and
 * the last accepted target in dragTileX and dragTileZ, so each one must run right after the
 * Raycast that filled hit.
 */
using UnityEngine;

[System.Serializable]
public class GameInput : MonoBehaviour
{
   
	// OUR VARIABLES
	public GameObject statePrefab;
	public GameObject selectedRingPrefab;
	public GameObject selectedTilePrefab;
	public GameObject crossConnectHintPrefab;
	public GameObject lineRendererPrefab;
	public Material lineRendererMaterial;
	public GameObject notePrefab;
	/// <summary>
	/// Shared game-wide settings read here: gameMode, steeringMethod, level, and the PlaySound
	/// calls.
	/// </summary>
	public State state;
	private Game g;
	
	private GUILogic guiLogic;
	private CameraMove cameraMove;
	private DialogBox dialogBox;
	private ContinueButton undoContinueButton;
	
	// TOUCH/MOUSE VARIABLES
	public bool isMobile = false;
	/// <summary>
	/// Counts touch downs minus touch ups, kept within 0 and maxTouchFingers on the touch path.
	/// </summary>
	public int fingerCount = 0;										// number of fingers touching screen
	public int[] fingerIDs = new int[maxTouchFingers];					// fingerIDs (see http://unity3d.com/support/documentation/ScriptReference/Touch-fingerId.html)
	/// <summary>
	/// The isTouchDown, isTouchMoved and isTouchUp flags last one frame, because Update clears them
	/// first. wasTouchDown stays true from press until release.
	/// </summary>
	public bool[] isTouchDown = new bool[maxTouchFingers];				// touch action at this fingerIndex
	public bool[] wasTouchDown = new bool[maxTouchFingers];
	public bool[] isTouchMoved = new bool[maxTouchFingers];
	public bool[] isTouchUp = new bool[maxTouchFingers];
	public Vector2[] touchPosition = new Vector2[maxTouchFingers];
	public Vector2[] touchPositionDelta = new Vector2[maxTouchFingers];	
	public Vector2[] oldTouchPosition = new Vector2[maxTouchFingers];
	public Vector2[] startTouchPosition = new Vector2[maxTouchFingers];
	/// <summary>
	/// Holds the last touch reported in the Moved phase.
	/// </summary>
	public Touch currentTouchX;
	
	/// <summary>
	/// Shared by every method below. Each Raycast in Update overwrites it, and StartDrag(int),
	/// UpdateDrag, UpdateAim and DetermineTile read whatever it holds at the time of the call.
	/// </summary>
	private RaycastHit hit;
	
	/// <summary>
	/// Unity layer indices; raycast masks are built from them as 1&lt;&lt;layer. selectableDragged
	/// is left out of every mask here, so a dragged item's selector cannot be hit while it is being
	/// dragged.
	/// </summary>
	public static int laserableLayer = 8;
	public static int selectableLayer = 9;
	public static int selectedCopyLayer = 10;
	public static int joystickLayer = 11;
	public static int tileLayer = 12;
	public static int selectableDragged = 13;
	private static int maxRayCastLength = 100;
	private static int maxTouchFingers = 2;
	
	/// <summary>
	/// The transform following the finger. In aim mode it is the line renderer, whose "Aim" tag is
	/// what the move and up phases test.
	/// </summary>
	public Transform dragged;
	public Transform selected;
	public Transform crossSelected;
	public Transform hitTransform;
	/// <summary>
	/// Tile indices set by DetermineTile or UpdateAim, or -1 when no tile lies near the hit.
	/// </summary>
	public int hitTileX;
	public int hitTileZ;
	/// <summary>
	/// The last tile accepted as a target during a drag. DropDrag places the item here, and -1/-1
	/// sends it off the board.
	/// </summary>
	public int dragTileX;
	public int dragTileZ;

	/// <summary>
	/// The tile whose aim ring is currently shown; when the aimed tile differs from it, the aim
	/// rings fade.
	/// </summary>
	private int aimRingTileX;
	private int aimRingTileZ;
	
	private GameObject lineRendererObject;
	private LineRenderer lineRenderer;
	
	private GameObject selectedCopy;
	private GameObject selectionCamera;
	
	private GameObject crossConnectHintL;
	private GameObject crossConnectHintR;

	/// <summary>
	/// Ring slots: index 0 marks the aim source, 1 a cross-connect target and 2 a plain aim target.
	/// </summary>
	private GameObject[] selectedRing;
	
	private GUITexture joystick;
	
	/// <summary>
	/// -1 means no finger owns a drag; otherwise it holds the finger index that started it.
	/// </summary>
	private int dragFinger = -1;
	/// <summary>
	/// Height step of the dragged item or aim point. World y during a drag is 1.5 + dragLevel*2 +
	/// 0.5, so level 0 gives 2.0 and level 1 gives 4.0.
	/// </summary>
	private int dragLevel;
	/// <summary>
	/// Id of the mirror or laser whose aim line is being drawn, or -1 for a physical move.
	/// </summary>
	private int dragID;
	private bool isDragFromOffboard;
	private bool isDragging;

	private bool isAimRingDisplayed = false;
	
	public virtual void Awake() 
	{
		// One slot per ring type used by DisplaySelectedRing.
		selectedRing = new GameObject[3];
		
		// Unity appends "(Clone)" to instantiated names, so a State created by an earlier Awake is
		// found and reused here instead of being spawned again.
		GameObject stateG = GameObject.Find("/State(Clone)");
		if(stateG == null)
			stateG = Instantiate(statePrefab) as GameObject;
			
		state = stateG.GetComponent(typeof(State)) as State;
		
		// The scene lookups below run only when a root "/Game" object exists. Without one, g, the
		// line renderer and the GUI references stay unset, and the play-mode code in Update
		// depends on them.
		GameObject gameG = GameObject.Find("/Game");
		if(gameG != null)
		{
			state.gameMode = "play";
			
			g = GameObject.Find("/Game").GetComponent(typeof(Game)) as Game;
			
			selectionCamera = GameObject.Find("/SelectionCamera") as GameObject;
			
			lineRendererObject = Instantiate(lineRendererPrefab) as GameObject;
			// Must follow Instantiate, because ConfigureLineRenderer reads lineRendererObject.
			this.ConfigureLineRenderer();
			
			joystick = GameObject.Find("/JoystickForeground").GetComponent(typeof(GUITexture)) as GUITexture;

			guiLogic = g.gameObject.GetComponent(typeof(GUILogic)) as GUILogic;
			cameraMove = Camera.main.GetComponent(typeof(CameraMove)) as CameraMove;
			dialogBox = GameObject.Find("DialogBox").GetComponent(typeof(DialogBox)) as DialogBox;
			undoContinueButton = GameObject.Find("UndoContinueButton").GetComponent(typeof(ContinueButton)) as ContinueButton;
			
			// With steering method 0 the camera moves by finger drag instead, so the joystick and
			// zoom textures are hidden by setting their alpha to zero rather than being removed.
			if(state.steeringMethod == 0)
			{
				Color joystickColor = joystick.color;
				joystickColor.a = 0;
				joystick.color = joystickColor;												// hide Joystick in game
				
				GUITexture joystickBackground = GameObject.Find("/JoystickBackground").GetComponent(typeof(GUITexture)) as GUITexture;
				Color joystickBackgroundColor = joystickBackground.color;
				joystickBackgroundColor.a = 0;
				joystickBackground.color = joystickBackgroundColor;	// hide Joystick in game
				
				GUITexture zoomForeground = GameObject.Find("/ZoomForeground").GetComponent(typeof(GUITexture)) as GUITexture;
				Color zoomForegroundColor = zoomForeground.color;
				zoomForegroundColor.a = 0;
				zoomForeground.color = zoomForegroundColor;	// hide Joystick in game
				
				GUITexture zoomBackground = GameObject.Find("/ZoomBackground").GetComponent(typeof(GUITexture)) as GUITexture;
				Color zoomBackgroundColor = zoomBackground.color;
				zoomBackgroundColor.a = 0;
				zoomBackground.color = zoomBackgroundColor;	// hide Joystick in game
			}
		}
		
		// Mobile builds read Input.touches in Update; every other platform treats the mouse as
		// finger 0.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			isMobile = true;
	}
	
	public virtual void Update() 
	{
		// reset states
        for (int f = 0; f < maxTouchFingers; f++)  
        {
			// Per-frame flags are cleared before new input is read, so a down or up event is seen
			// in only one frame.
			isTouchMoved[f] = false;
			isTouchDown[f] = false;
			isTouchUp[f] = false;
		}
		 // Set only when an editor-mode tap resolves to a tile, so it is non-null only during that
		 // frame.
		 hitTransform = null;
		
		
		// receive and update touch variables based on device
		if(isMobile)
		{
			// iOS, Android
			foreach(Touch touch in Input.touches) 
			{
				// Finger ids at or above maxTouchFingers are ignored, because they would index
				// past the arrays.
				if(touch.fingerId < maxTouchFingers)
				{
					if (touch.phase == TouchPhase.Began)
					{
						isTouchDown[touch.fingerId] = true;
						wasTouchDown[touch.fingerId] = true;
						touchPosition[touch.fingerId] = touch.position;
						startTouchPosition[touch.fingerId] = touch.position;
						// The count is capped at maxTouchFingers, so with two fingers already down
						// a third Began does not raise it.
						if(fingerCount+1 <= maxTouchFingers) fingerCount++;
					} 
					else if (touch.phase == TouchPhase.Moved)
					{
						isTouchMoved[touch.fingerId] = true;
						touchPosition[touch.fingerId] = touch.position;
						touchPositionDelta[touch.fingerId] = touch.deltaPosition;	
						currentTouchX = touch;
					} 
					else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						isTouchUp[touch.fingerId] = true;
						touchPosition[touch.fingerId] = touch.position;
						fingerCount--;
						if(fingerCount<0) fingerCount = 0;
					}
				}
			}
		} 
		else 
		{	
			// Editor, WebGL
			touchPosition[0] = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			
			if(Input.GetButtonDown("Fire1"))
			{
				isTouchDown[0] = true;
				wasTouchDown[0] = true;
				startTouchPosition[0] = touchPosition[0];
				if(fingerCount+1 <= maxTouchFingers) fingerCount++;
			}
			
			if(Input.GetButtonUp("Fire1"))
			{
				isTouchUp[0] = true;
				fingerCount--;
			}
				
			// Zero in oldTouchPosition marks "no previous position". It is seeded with the current
			// one so the first delta after a press is zero rather than the full screen offset.
			if(wasTouchDown[0]) 
			{
				if(oldTouchPosition[0] == Vector2.zero)
					oldTouchPosition[0] = touchPosition[0];
				touchPositionDelta[0] = touchPosition[0] - oldTouchPosition[0];
				
				if(touchPositionDelta[0] != Vector2.zero)
					isTouchMoved[0] = true;
			}
		}
			
		// touch phase
		for (int f = 0; f < maxTouchFingers; f++) 
		{	
			// Presses that land on a GUI control, or that happen outside play mode, start no
			// selection, drag or camera move.
			if (isTouchDown[f] && state.gameMode == "play" && !IsGUIClicked(f))
			{
				// --- 1. phase (touch is just starting and touchs mirror or laser -> establish dragged mirror or laser or); raycast
				
				if(selected == null)
				{
					// TEST IF TOUCHING MIRROR BODY, LASER BODY AND ISN'T ALREADY DRAGGING ANYTHING
					if(Physics.Raycast(Camera.main.ScreenPointToRay(touchPosition[f]), out hit, maxRayCastLength, 1<<selectableLayer))
					{
						// In editor mode a tap selects any board object, while in play only
						// mirrors, pillars and lasers can be dragged; obstacles and receivers are
						// excluded there.
						if(state.gameMode == "play" && g.editorMode)
						{
							if(hit.collider.tag == "Laser" || hit.collider.tag == "Mirror" || hit.collider.tag == "MirrorTurnable" || hit.collider.tag == "MirrorMoveable" || hit.collider.tag == "Pillar" || hit.collider.tag == "Obstacle" || hit.collider.tag == "Receiver")
								Select((hit.transform.GetComponent(typeof(Selector)) as Selector).selected);
						}
						else if(state.gameMode == "play" && hit.collider != null)
						{
							if(hit.collider.tag == "Mirror" || hit.collider.tag == "MirrorTurnable" || hit.collider.tag == "MirrorMoveable" || hit.collider.tag == "Pillar" || hit.collider.tag == "Laser")
								StartDrag(f);
						}
					}
				}
				else
				{
					if(state.gameMode == "play" && g.editorMode)
					{
						// With something already selected in the editor, tiles are also
						// hit-tested, so a tap either clears the selection (object) or picks a
						// target tile (FieldTile).
						if(Physics.Raycast(Camera.main.ScreenPointToRay(touchPosition[f]), out hit, maxRayCastLength, (1<<selectableLayer | 1<<tileLayer)))
						{
							if(hit.collider.tag == "Laser" || hit.collider.tag == "Mirror" || hit.collider.tag == "MirrorTurnable" || hit.collider.tag == "MirrorMoveable" || hit.collider.tag == "Pillar" || hit.collider.tag == "Obstacle" || hit.collider.tag == "Receiver")
							{
								Deselect();
							}
							else if(hit.collider.tag == "FieldTile")
							{
								this.DetermineTile();
								// DetermineTile yields -1 when the point is not close enough to a
								// tile centre; hitTransform is left null in that case.
								if(hitTileX != -1 && hitTileZ != -1)
									hitTransform = hit.transform;
							}
						}	
					}
					else if(state.gameMode == "play")
					{
						// In play a new drag can replace the current selection, since StartDrag
						// deselects first; an ongoing drag is never restarted.
						if(Physics.Raycast(Camera.main.ScreenPointToRay(touchPosition[f]), out hit, maxRayCastLength, 1<<selectableLayer))
						{	
							if(hit.collider != null)
								if(hit.collider.tag == "Mirror" || hit.collider.tag == "MirrorTurnable" || hit.collider.tag == "MirrorMoveable" || hit.collider.tag == "Pillar" || hit.collider.tag == "Laser")
									if(!isDragging)
										this.StartDrag(f);
						}
					}
				}
				
				// if no one is selected, then move camera
				if(state.steeringMethod == 0 && selected == null && !isDragging && !g.editorMode)
					cameraMove.StartMoveByFinger(f);
			}

			// Only the finger that started the drag moves the dragged item; other fingers' moves
			// are ignored here.
			if(isTouchMoved[f] && dragged != null && dragFinger == f) 
			{
				// ----- 2-4. phase (dragged mirror or laser is being moved); raycast
				if(Physics.Raycast(Camera.main.ScreenPointToRay(touchPosition[f]), out hit, maxRayCastLength, (1<<selectableLayer | 1<<tileLayer)))
				{
					// The raycast mask leaves out selectableDragged, which the dragged item's
					// selector was moved to, so the hit is whatever lies underneath.
					if(hit.collider != null && dragged.tag != "Aim")
						UpdateDrag();
					else if(hit.collider != null && dragged.tag == "Aim")
						UpdateAim(false);
				}
				
				// Aim drags move nothing themselves; UpdateAim only repositions the end of the
				// line.
				if(dragged.tag != "Aim")
				{
					if(hit.collider != null)
					{
						Vector3 draggedPosition = dragged.position;
						draggedPosition.x = hit.point.x;
						draggedPosition.z = hit.point.z;
						dragged.position = draggedPosition;
						
						// The pillar sets its own height, then is lifted 0.5; DropDrag takes that
						// 0.5 back off when it is placed.
						if(dragged.tag == "Pillar")
						{
							(dragged.GetComponent(typeof(Pillar)) as Pillar).SetYPos();
							draggedPosition = dragged.position;
							draggedPosition.y = draggedPosition.y + 0.5f;
							dragged.position = draggedPosition;
						}
						
						else
						{
							// Example: dragLevel 1 (on top of a level-0 pillar) gives y = 1.5 + 2
							// + 0.5 = 4.0.
							draggedPosition = dragged.position;
							draggedPosition.y = 1.5f + dragLevel * 2 + 0.5f;
							dragged.position = draggedPosition;
						}
					}
					else if(dragTileX == -1 && dragTileZ == -1)
						dragged.position = Camera.main.ScreenPointToRay(touchPosition[f]).GetPoint(15);
				}
			}
			
			if(isTouchUp[f]) 
			{
				if(dragged != null && dragFinger == f)
				{
					// The final update passes shouldDrop true to UpdateAim, so the connection
					// happens on release, not while moving.
					if(Physics.Raycast(Camera.main.ScreenPointToRay(touchPosition[f]), out hit, maxRayCastLength, (1<<selectableLayer | 1<<tileLayer)))
					{
						if(hit.collider != null && dragged.tag != "Aim")
							UpdateDrag();
						else if(hit.collider != null && dragged.tag == "Aim")
							UpdateAim(true);
					}
					
					// dragFinger and dragged are cleared after DropDrag, because it still reads
					// dragged.
					DropDrag();
					
					dragFinger = -1;
					dragged = null;
				}
				
				wasTouchDown[f] = false;
				oldTouchPosition[f] = Vector2.zero;
			}
			
			oldTouchPosition[f] = touchPosition[f];
		}
	}
	
	private void DropDrag()
	{
		// Both indices at -1 means no valid tile was reached, so the item goes back off the board.
		if(dragTileX == -1 && dragTileZ == -1 && dragged.tag != "Aim")
		{
			g.PutOffboard(dragged);
			state.PlaySound(1);
		}
		else	// WORKAROUND FIX: if mirror is too close to Receiver, it overrides this and no tile is animated, but we still want it to be put :)
		{
			if(dragged.tag == "Mirror" || dragged.tag == "MirrorTurnable" || dragged.tag == "MirrorMoveable")
			{
				(dragged.GetComponentInChildren(typeof(Mirror)) as Mirror).Move(dragTileX, dragTileZ);
				dragged.gameObject.layer = laserableLayer;
				(dragged.GetComponentInChildren(typeof(Mirror)) as Mirror).selector.gameObject.layer = selectableLayer;
			}	
			else if(dragged.tag == "Pillar")
			{
				(dragged.GetComponent(typeof(Pillar)) as Pillar).Move(dragTileX, dragTileZ);
				Vector3 draggedPosition = dragged.transform.position;
				draggedPosition.y = draggedPosition.y - 0.5f;
				dragged.transform.position = draggedPosition;
				dragged.gameObject.layer = laserableLayer;
				(dragged.GetComponent(typeof(Pillar)) as Pillar).selector.gameObject.layer = selectableLayer;
			}
			else if(dragged.tag == "Aim")
				this.Deselect();
		}
			
		// A drag started from the add-item buttons rebuilds those buttons once it ends, whatever
		// the outcome.
		if(isDragFromOffboard)
		{
			guiLogic.SetupAddItemButtons();
			isDragFromOffboard = false;
		}
		
		isDragging = false;
	}

	
	/// <summary>
	/// Classifies the aimed target into type: 1 means not allowed (own foot or empty tile), 2 an
	/// idle mirror that can be aimed, 3 a connected mirror that cannot take another connection
	/// (cross-connect), and -1 anything else. It then drives the rings, the line end, the source's
	/// rotation and the tile flash from that type; with shouldDrop it also makes the connection.
	/// </summary>
	private void UpdateAim(bool shouldDrop) 
	{
		int type = -1;
		Mirror aimedMirror = null;
		dragLevel = 0;
		
		// Hitting an object resolves its tile through the Selector's target, so aiming at tall
		// objects works, not just at floor tiles.
		if(hit.collider.tag != "FieldTile")
		{
			Transform hitSelector = (hit.transform.GetComponent(typeof(Selector)) as Selector).selected;

			if(hitSelector.tag == "Mirror" || hitSelector.tag == "MirrorTurnable" || hitSelector.tag == "MirrorMoveable")
			{
				aimedMirror = hitSelector.GetComponentInChildren(typeof(Mirror)) as Mirror;
				hitTileX = aimedMirror.tileX;
				hitTileZ = aimedMirror.tileZ;
			}
			else if(hitSelector.tag == "Laser")
			{
				hitTileX = (hitSelector.GetComponentInChildren(typeof(Laser)) as Laser).tileX;
				hitTileZ = (hitSelector.GetComponentInChildren(typeof(Laser)) as Laser).tileZ;
			}
			else if(hitSelector.tag == "Receiver")
			{
				hitTileX = (hitSelector.GetComponent(typeof(Receiver)) as Receiver).tileX;
				hitTileZ = (hitSelector.GetComponent(typeof(Receiver)) as Receiver).tileZ;
			}
			else if(hitSelector.tag == "Pillar")
			{
				hitTileX = (hitSelector.GetComponent(typeof(Pillar)) as Pillar).tileX;
				hitTileZ = (hitSelector.GetComponent(typeof(Pillar)) as Pillar).tileZ;
				// Aiming at a pillar targets the mirror standing on it, if there is one.
				aimedMirror = g.tileInstances[hitTileX, hitTileZ].GetMirror();
			}
			else if(hitSelector.tag == "Obstacle")
			{
				hitTileX = (hitSelector.GetComponent(typeof(Obstacle)) as Obstacle).tileX;
				hitTileZ = (hitSelector.GetComponent(typeof(Obstacle)) as Obstacle).tileZ;
			}
			else
			{
				this.DetermineTile();
				Debug.Log("CANT BE " + hitSelector.tag);
			}
		}
		else
		{	
			this.DetermineTile();
			
			if(hitTileX != -1 && hitTileZ != -1)
				aimedMirror = g.tileInstances[hitTileX, hitTileZ].GetMirror();
		}

		if(hitTileX != -1 && hitTileZ != -1)
		{
			int x,z;
			
			if(aimedMirror != null)
			{
				// Prevents a mirror from aiming at itself.
				if(aimedMirror.foot == this.selected)							// if aimed mirror foot is our selected mirror, don't allow
				{
					type = 1;
				}
				else
				{	
					dragLevel = aimedMirror.level;
					
					// Type 2 needs an aimed mirror with no laser and no pending connection; type 3
					// needs one already lit that cannot connect further. Both also need no
					// cross-selection in progress.
					if(aimedMirror.laserIDs[0] == -1 && crossSelected == null && !aimedMirror.isConnecting)
						type = 2;
					else if(aimedMirror.laserIDs[0] != -1 && crossSelected == null && !aimedMirror.CanConnect())
						type = 3;

					
					// The ring is created once per target. It is shown again only after the tile
					// changes below and clears isAimRingDisplayed.
					if(!isAimRingDisplayed)
					{
						if(type == 3)
							this.DisplaySelectedRing(aimedMirror.foot, 0.25f, 1);
						else if(type == 2)
							this.DisplaySelectedRing(aimedMirror.foot, 0.25f, 2);
		
						isAimRingDisplayed = true;
						aimRingTileX = hitTileX;
						aimRingTileZ = hitTileZ;
					}

					if(shouldDrop)
					{
		
						// The aimed mirror is told the source id from StartDrag: a laser id or a
						// mirror id, depending on what is selected.
						if(this.selected.tag == "Laser" && type == 2)
							aimedMirror.AimAtLaser(dragID);
						else if(this.selected.tag != "Laser" && type == 2)
							aimedMirror.AimAtMirror(dragID);
						else if(aimedMirror.laserIDs[0] != -1 && type == 3)
						{
							// For a cross-connect the source id goes in x for a laser or in z for
							// a mirror, with the other left at -1. CrossConnect also receives the
							// reflected direction from GetCrossConnectVector.
							crossSelected = aimedMirror.foot;
							x = -1;
							z = -1;
							
							if((this.selected.GetComponentInChildren(typeof(Laser)) as Laser) != null)
								x = (this.selected.GetComponentInChildren(typeof(Laser)) as Laser).id;
							else if((this.selected.GetComponentInChildren(typeof(Mirror)) as Mirror) != null)
								z = (this.selected.GetComponentInChildren(typeof(Mirror)) as Mirror).id;
								
							(this.crossSelected.GetComponentInChildren(typeof(Mirror)) as Mirror).CrossConnect(GetCrossConnectVector(), x, z);
						}
						else
							type = -1;
					}
				}
			}
			else
				type = 1;	// tile free => disallow
			
			
			// Moving to another tile fades both aim-ring slots.
			if(hitTileX != aimRingTileX || hitTileZ != aimRingTileZ)
			{
				if(isAimRingDisplayed)
				{
					if(selectedRing[1] != null)
						((selectedRing[1].GetComponent(typeof(SelectedRing))) as SelectedRing).FadeOut();
					if(selectedRing[2] != null)
						((selectedRing[2].GetComponent(typeof(SelectedRing))) as SelectedRing).FadeOut();
	
					isAimRingDisplayed = false;
				}
			}

			// Same height rule as dragged items, using the level of the aimed mirror (0 when
			// none).
			Vector3 aim = new Vector3(hit.point.x, 1.5f + dragLevel * 2 + 0.5f, hit.point.z);
			lineRenderer.SetPosition(1, aim);
			
			if(dragFinger != -1)
			{
				// A laser stops turning toward the finger once a cross-connect target is chosen; a
				// mirror source always turns.
				if(this.selected.tag == "Laser")
				{
					if(crossSelected == null)
						(this.selected.GetComponentInChildren(typeof(Laser)) as Laser).LookTo(aim);
				}
				else
					(this.selected.GetComponentInChildren(typeof(Mirror)) as Mirror).LookTo(aim);
			}
			
			// The flash plays only when the target tile changes. Type 1 maps to flash 0, types 2
			// and 3 to flash 2, and -1 to flash 1.
			if(hitTileX != dragTileX || hitTileZ != dragTileZ)
			{
				if(type == 1)
					StartAnimatingTile(0, hitTileX, hitTileZ);
				else if(type == 2 || type == 3)
					StartAnimatingTile(2, hitTileX, hitTileZ);
				else if (type == -1)
					StartAnimatingTile(1, hitTileX, hitTileZ);
					
				dragTileX = hitTileX;
				dragTileZ = hitTileZ;
			}
			
			if(type == -1)
			{
				// On release an unusable target plays sound 1.
				if(shouldDrop)
					state.PlaySound(1);
			}
		}	
	}
	
	
	/// <summary>
	/// Finds the tile under a moved mirror or pillar and decides whether it can take the item. A
	/// valid tile becomes the drop target in dragTileX and dragTileZ and flashes type 0. An invalid
	/// tile flashes type 1 and leaves the previous drop target in place.
	/// </summary>
	private void UpdateDrag()
	{
		// The previous tile is kept, so the invalid flash fires once per tile change rather than
		// every frame.
		int lastTileX = hitTileX;
		int lastTileZ = hitTileZ;
		
		// A pillar's own tile is used when the ray lands on a pillar, which can stand over a
		// tile's centre.
		if(hit.collider.tag == "Pillar")
		{
			Transform hitSelector = (hit.transform.GetComponent(typeof(Selector)) as Selector).selected;
			hitTileX = (hitSelector.GetComponent(typeof(Pillar)) as Pillar).tileX;
			hitTileZ = (hitSelector.GetComponent(typeof(Pillar)) as Pillar).tileZ;
		}
		else
			DetermineTile();
			
		if(hitTileX != -1 && hitTileZ != -1)
		{
			bool shouldAnimateTileStart = false;

			if(dragged.tag == "Mirror" || dragged.tag == "MirrorTurnable" || dragged.tag == "MirrorMoveable")
			{
				dragLevel = 0;

				// Mirror rules: an empty floor at level 0; the space above a pillar, at one level
				// higher than the pillar; or the mirror's own current tile, at its current level.
				if(g.tileInstances[hitTileX, hitTileZ].IsEmpty(dragLevel))
					shouldAnimateTileStart = true;
				else if(g.tileInstances[hitTileX, hitTileZ].IsPillar() && g.tileInstances[hitTileX, hitTileZ].IsEmptyAbovePillar())
				{
					shouldAnimateTileStart = true;
					dragLevel = g.tileInstances[hitTileX, hitTileZ].GetPillar().level + 1;
				}
				else if(!(dragged.GetComponentInChildren(typeof(Mirror)) as Mirror).isOffboard 
					&& (dragged.GetComponentInChildren(typeof(Mirror)) as Mirror).tileX == hitTileX && (dragged.GetComponentInChildren(typeof(Mirror)) as Mirror).tileZ == hitTileZ)
				{ 
					shouldAnimateTileStart = true;
					dragLevel = (dragged.GetComponentInChildren(typeof(Mirror)) as Mirror).level;					
				}
			}
			else if(dragged.tag == "Pillar")
			{
				dragLevel = 0;

				int pillarLevel = (dragged.GetComponent(typeof(Pillar)) as Pillar).level;
				// A pillar may go where nothing is below its level, or back onto its own tile.
				if(g.tileInstances[hitTileX, hitTileZ].IsEmptyBelow(pillarLevel))
					shouldAnimateTileStart = true;
				else if((dragged.GetComponent(typeof(Pillar)) as Pillar).tileX == hitTileX && (dragged.GetComponent(typeof(Pillar)) as Pillar).tileZ == hitTileZ)
					shouldAnimateTileStart = true;
			}

			if(shouldAnimateTileStart)
			{
				if(hitTileX != dragTileX || hitTileZ != dragTileZ)
				{
					StartAnimatingTile(0, hitTileX, hitTileZ);
					dragTileX = hitTileX;
					dragTileZ = hitTileZ;
				}
			}
			else if(!shouldAnimateTileStart)
			{
				if(hitTileX != lastTileX || hitTileZ != lastTileZ)
					StartAnimatingTile(1, hitTileX, hitTileZ);
			}
		}	
	}

	/// <summary>
	/// Starts a drag for an item created from the add-item buttons. The drop target is cleared to
	/// -1/-1, so releasing over no tile puts it back off the board, and the item begins 20 units
	/// along the finger's ray.
	/// </summary>
	public virtual void StartDragOnBoard(int finger, Selector selector)
	{
		isDragFromOffboard = true;
		StartDrag(finger, selector);
		
		dragTileX = -1;
		dragTileZ = -1;
		
		dragged.position = Camera.main.ScreenPointToRay(touchPosition[finger]).GetPoint(20);
	}
	
	
	/// <summary>
	/// Uses the Selector on the object in hit, so it must follow a successful Raycast.
	/// </summary>
	private void StartDrag(int finger)
	{
		Selector scriptSelectable = hit.transform.GetComponent(typeof(Selector)) as Selector;
		
		this.StartDrag(finger, scriptSelectable);
	}
	
	/// <summary>
	/// Begins a drag according to the item behind the Selector. An idle mirror or a pillar is
	/// physically moved. A mirror that can connect, or a laser with currentMirrorReferenceID 0,
	/// starts an aim line instead, becomes selected and gets a source ring. If none of these
	/// conditions hold, nothing changes.
	/// </summary>
	public virtual void StartDrag(int finger, Selector selector) 
	{
		this.dragID = -1;
		
		Transform hitSelector = selector.selected;
		
		// dragging a mirror
		if(hitSelector.tag == "Mirror" || hitSelector.tag == "MirrorTurnable" || hitSelector.tag == "MirrorMoveable" )
		{
			Mirror draggedMirror = hitSelector.GetComponentInChildren(typeof(Mirror)) as Mirror;

			// An idle mirror (no laser, not connecting) can be moved. Otherwise, if it can
			// connect, it is aimed.
			if(draggedMirror.laserIDs[0] == -1 && !draggedMirror.isConnecting)
			{
				// && binds tighter than ||, so the move is blocked on levels 0, 1, 2 and 14 unless
				// editor mode is on.
				if(state.level != 0 
					&& state.level != 1 
					&& state.level != 2 
					&& state.level != 14  || g.editorMode)
				{
					Deselect(false);								// deselect if there was already something selected
					
					draggedMirror.isDragged = true;
					
					dragged = hitSelector;
					dragFinger = finger;
					dragTileX = draggedMirror.tileX;
					dragTileZ = draggedMirror.tileZ;
					
					Vector3 draggedPosition = dragged.transform.position;
					draggedPosition.y = draggedPosition.y + 0.5f;
					dragged.transform.position = draggedPosition;
					
					// Moving the item to layer 0 and its selector to selectableDragged keeps both
					// out of the drag raycasts until DropDrag restores them.
					dragged.gameObject.layer = 0;
					selector.gameObject.layer = selectableDragged;

					state.PlaySound(12);
					isDragging = true;
				}
			}
			else if(draggedMirror.CanConnect())
			{
				Deselect(false);
				
				dragFinger = finger;

				// Both line points start at the mirror foot, 0.5 up, so the line has zero length
				// until UpdateAim moves point 1.
				lineRendererObject.active = true;
				lineRenderer.SetVertexCount(2);
				lineRenderer.SetPosition(0, new Vector3(draggedMirror.foot.position.x, draggedMirror.foot.position.y + 0.5f, draggedMirror.foot.position.z));
				lineRenderer.SetPosition(1, new Vector3(draggedMirror.foot.position.x, draggedMirror.foot.position.y + 0.5f, draggedMirror.foot.position.z));
				
				dragged = lineRenderer.transform;
				selected = hitSelector;
				dragID = draggedMirror.id;

				this.DisplaySelectedRing(hitSelector, 0.25f, 0);
	
				state.PlaySound(12);
				isDragging = true;
			}
		}
		// dragging a pillar
		else if(hitSelector.tag == "Pillar")
		{
			Pillar draggedPillar = hitSelector.GetComponent(typeof(Pillar)) as Pillar;

			// A pillar with a mirror or laser on top cannot be moved, except when it comes from
			// off the board.
			if(isDragFromOffboard || !g.tileInstances[draggedPillar.tileX, draggedPillar.tileZ].IsMirrorOrLaserAbovePillar())
			{
				Deselect(false);								// deselect if there was already something selected
				
				draggedPillar.isDragged = true;
	
				dragged = hitSelector;
				dragFinger = finger;
				dragTileX = draggedPillar.tileX;
				dragTileZ = draggedPillar.tileZ;
				
				Vector3 draggedPosition = dragged.transform.position;
				draggedPosition.y = draggedPosition.y + 0.5f;
				dragged.transform.position = draggedPosition;
				
				dragged.gameObject.layer = 0;
				selector.gameObject.layer = selectableDragged;
				
				state.PlaySound(12);
				isDragging = true;
			}
		}
		// dragging a laser
		else if(hitSelector.tag == "Laser")
		{
			Laser draggedLaser = hitSelector.GetComponentInChildren(typeof(Laser)) as Laser;
			
			// Only a laser whose currentMirrorReferenceID is 0 can start an aim line.
			if(draggedLaser.currentMirrorReferenceID == 0)
			{
				Deselect(false);
				
				dragFinger = finger;
	
				lineRendererObject.active = true;
				lineRenderer.SetVertexCount(2);
				lineRenderer.SetPosition(0, draggedLaser.laserCannon.position);
				lineRenderer.SetPosition(1, new Vector3(draggedLaser.laserCannon.position.x, draggedLaser.laserCannon.position.y + 0.5f, draggedLaser.laserCannon.position.z));
				
				dragged = lineRenderer.transform;
				selected = hitSelector;
				dragID = draggedLaser.id;

				this.DisplaySelectedRing(hitSelector, 0.25f, 0);
	
				state.PlaySound(12);
				isDragging = true;
			}
		}
	}
	
	public virtual void Select(Transform toSelect)
	{
		this.selected = toSelect;
	}

	/// <summary>
	/// Clears the selection and any cross-connect target, and fades the source and aim rings. Ring
	/// 1 is faded by DeselectCrossSelect, which also hides the aim line.
	/// </summary>
	public virtual void Deselect(bool withSound)
	{
		selected = null;
		if(selectedCopy != null) Destroy(selectedCopy);

		this.DeselectCrossSelect(withSound);

		if(selectedRing[0] != null) ((selectedRing[0].GetComponent(typeof(SelectedRing))) as SelectedRing).FadeOut();
		if(selectedRing[2] != null) ((selectedRing[2].GetComponent(typeof(SelectedRing))) as SelectedRing).FadeOut();
	}
	
	/// <summary>
	/// Deselects silently before selecting, so rings from the old selection fade.
	/// </summary>
	public virtual void SwapSelection(Transform selectable)
	{
		this.Deselect(false);
		this.Select(selectable);
	}	

	public virtual void Deselect() {
		this.Deselect(true);
	}	

	public virtual void DeselectCrossSelect(bool withSound ) 
	{
		crossSelected = null;
		
		if( selectedRing[1] != null) ( (selectedRing[1].GetComponent(typeof(SelectedRing))) as SelectedRing).FadeOut();
		
		lineRendererObject.active = false;
	}
	
	
	/// <summary>
	/// Spawns a ring at the target, lifted by selectedRingDelta, in the slot given by type. A new
	/// ring overwrites the slot's reference, and the old ring is not faded here.
	/// </summary>
	private void DisplaySelectedRing(Transform toSelect, float selectedRingDelta, int type)
	{
		selectedRing[type] = Instantiate(selectedRingPrefab, toSelect.position, Quaternion.identity) as GameObject;
		
		Vector3 ringPosition = selectedRing[type].transform.position;
		ringPosition.y = ringPosition.y + selectedRingDelta;
		selectedRing[type].transform.position = ringPosition;
		(selectedRing[type].GetComponent(typeof(SelectedRing)) as SelectedRing).selectedParent = toSelect;
		(selectedRing[type].GetComponent(typeof(SelectedRing)) as SelectedRing).type = type;
	}

	/// <summary>
	/// Direction from the selected source to the cross-selected mirror's aim point, reflected about
	/// that mirror's plane normal; the result is passed to CrossConnect.
	/// </summary>
	private Vector3 GetCrossConnectVector()
	{
		Vector3 origin = new Vector3();
		
		if(selected.tag == "Laser")
		{
			origin = (selected.GetComponentInChildren(typeof(Laser)) as Laser).foot.position;
			origin.y = origin.y + 0.5f;
		}
		else
			origin = (selected.GetComponentInChildren(typeof(Mirror)) as Mirror).GetMirrorPlaneAimPoint();
		
		Vector3 aimPoint = (crossSelected.GetComponentInChildren(typeof(Mirror)) as Mirror).GetMirrorPlaneAimPoint();
		
		Vector3 normalAtPoint = (crossSelected.GetComponentInChildren(typeof(Mirror)) as Mirror).mirrorPlaneGO.transform.forward;

		
		Vector3 inDirection = aimPoint - origin;
		
		return Vector3.Reflect(inDirection, -normalAtPoint);
	}
	
	/// <summary>
	/// Maps hit.point to grid indices in x 0..20 and z 0..10. Only cells whose x+z is odd are
	/// checked, and the result is the nearest tile centre within 0.95. Example: x = 2.0 gives
	/// 2/0.925 ≈ 2.16, ceil 3, then +10 = 13, so x 12..13 is checked. z = -1.0 gives 1/1.60215 ≈
	/// 0.62, floor 0, then +5 = 5, so z 4..5 is checked. Only (12,5) and (13,4) have odd sums. If
	/// neither is closer than 0.95, the result is -1/-1.
	/// </summary>
	private void DetermineTile()
	{
		
		// first guess
		Vector3 hitV = hit.point;
		
		float xI = Mathf.Abs(hitV.x) / 0.925f;
		// A positive coordinate rounds its index up and a negative one rounds toward zero, so the
		// checked window is the guessed index and the one below it.
		xI = hitV.x >= 0 ? Mathf.Ceil(xI) : Mathf.Floor(xI);
		xI = xI * Mathf.Sign(hitV.x) + 10;
			
		float zI = Mathf.Abs(hit.point.z) / 1.60215f;
		zI = hitV.z >= 0 ? Mathf.Ceil(zI) : Mathf.Floor(zI);
		zI = zI * Mathf.Sign(hitV.z) + 5;
		
		// test neighbor tiles if hit.point is closer
		float xBegin = xI-1; if(xBegin < 0) xBegin = 0;
		float xEnd = xI;  	 if(xEnd > 20) xEnd = 20;
		
		float zBegin = zI-1; if(zBegin < 0) zBegin = 0;
		float zEnd = zI;	 if(zEnd > 10) zEnd = 10;
		
		// Start value larger than any accepted distance, since candidates must also be within
		// 0.95.
		float minDistance = 100;
		int winEntryX = -1;
		int winEntryZ = -1;
		
		for (float x = xBegin; x <= xEnd; x++) 
		{
			for (float z = zBegin; z <= zEnd; z++) 
			{		
				if((x + z) % 2 != 0 && g.tileInstances[(int)x, (int)z] != null)
				{
					if(Vector3.Distance(g.tileInstances[(int)x, (int)z].position, hitV) < minDistance && Vector3.Distance(g.tileInstances[(int)x, (int)z].position, hitV) < 0.95f)
					{
						minDistance = Vector3.Distance(g.tileInstances[(int)x, (int)z].position, hitV);
						winEntryX = (int)x;
						winEntryZ = (int)z;
					}
				}	
			}
		}
		
		hitTileX = winEntryX;
		hitTileZ = winEntryZ;
	}
	
	/// <summary>
	/// Spawns a tile-highlight prefab on the tile; the type value picks the highlight kind, as
	/// mapped in UpdateDrag and UpdateAim.
	/// </summary>
	public virtual void StartAnimatingTile(int type, int tileX, int tileZ)
	{		
		GameObject selectedI = Instantiate(selectedTilePrefab) as GameObject;
		
		selectedI.transform.position = g.tileInstances[tileX, tileZ].position;
		(selectedI.GetComponent(typeof(SelectedTile)) as SelectedTile).type = type;
	}
	
	private void ConfigureLineRenderer()
	{
		lineRenderer = lineRendererObject.GetComponent(typeof(LineRenderer)) as LineRenderer;
		lineRenderer.material = lineRendererMaterial;
		Color lineColor = lineRenderer.material.color;
		lineColor.a = 0.7f;
		lineRenderer.material.color = lineColor;
		lineRenderer.SetWidth(0.3f, 0.3f);
		lineRenderer.SetVertexCount(2);
		// This tag is how Update and DropDrag tell an aim drag from a moved object, because
		// dragged is set to this transform.
		lineRenderer.tag = "Aim";
		
		// Hidden until an aim drag begins; DeselectCrossSelect hides it again.
		lineRendererObject.active = false;
	}
	
	/// <summary>
	/// Checks the joystick and zoom, the add-item buttons, help or hint, and undo or continue, in
	/// that order, stopping at the first that reports a hit.
	/// </summary>
	private bool IsGUIClicked(int finger)
	{
		bool isClicked = false;

		if(cameraMove.IsJoystickOrZoomClicked(touchPosition[finger], finger))
			isClicked = true;
		else if(guiLogic.IsAddItemButtonClicked(touchPosition[finger], finger))
			isClicked = true;
		else if(dialogBox.IsHelpOrHintButtonClicked(touchPosition[finger]))
			return true;
		else if(undoContinueButton.IsButtonClicked(touchPosition[finger]))
			return true;
	
		return isClicked;
	}

	/// <summary>
	/// Creates a note object and hands it the text.
	/// </summary>
	public virtual void CreateNote(string text)
	{
		GameObject noteGO = Instantiate( notePrefab ) as GameObject;
		(noteGO.GetComponent( typeof( Note ) ) as Note).Initialize( text );
	}
}
