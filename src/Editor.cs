/*
 * Gives level-building controls while Game's editorMode is on. Each frame Update reads single keys
 * to spawn pieces through Game's setup methods, send the GameInput selection offboard or bring all
 * pillars and mirrors back, raise or lower the selected piece by one level, drag a selected
 * obstacle or receiver to the tile under the pointer, and show the selection's rotation in two
 * GUIText labels. It shares Game's tileInstances grid, so every move of an obstacle, receiver or
 * laser clears the piece's old grid slot before filling the new one. Awake must find the /Game,
 * /GameInput, /AngleX and /AngleY objects before Update runs.
 */
using UnityEngine;

[System.Serializable]
public class Editor : MonoBehaviour {
	
	private Game g;
	private GameInput gI;
	private	GUIText angleDisplayX;
	private GUIText angleDisplayY;
	
	public virtual void Awake () {
		g = GameObject.Find("/Game").GetComponent(typeof(Game)) as Game;
		gI = GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
		angleDisplayX = GameObject.Find("/AngleX").GetComponent("GUIText") as GUIText;
		angleDisplayY = GameObject.Find("/AngleY").GetComponent("GUIText") as GUIText;
	}
	
	public virtual void Update () {
	
		// Nothing below runs outside editor mode, not even the angle labels; GUILogic blanks those
		// labels when build mode is switched off.
		if (g.editorMode) {
			// The key checks form one else-if chain, so at most one of these actions runs per
			// frame even if several keys go down together.
			if (Input.GetKeyDown("m")) {
				g.SetupMirror(0, 5, 1, 0, 0, 0, "M");
			} else if (Input.GetKeyDown("t")) {
				g.SetupMirror(0, 5, 1, 0, 0, 0, "T");
			} else if (Input.GetKeyDown("v")) {
				g.SetupMirror(0, 5, 1, 0, 0, 0, "V");
			} else if (Input.GetKeyDown("o")) {
				g.SetupObstacle(0, 5, 1, 0);
			} else if (Input.GetKeyDown("p")) {
				g.SetupPillar(0, 5, 1, 0);
			} else if (Input.GetKeyDown("r")) {
				g.SetupReceiver(0, 5, string.Empty, 0, 0);
			} else if (Input.GetKeyDown("l")) {
				g.SetupLaser(0, 5, 0, 0, 0, string.Empty);			
			} else if (Input.GetKeyDown("0")) {
				g.PutOffboard(gI.selected);
			} else if (Input.GetKeyDown("9")) {
				PutAllOnboard();
			} else if (Input.GetKeyDown("1")) {
				Application.CaptureScreenshot("c:/tmp/test.png");
			}
			
			if (gI.selected != null) {
				// One level is 2 world units on y: pressing up on a level-1 obstacle moves it up
				// by 2 and makes it level 2; down does the reverse.
				if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow)) {				
					int adjust = Input.GetKeyDown(KeyCode.UpArrow) ? 1 : -1;
					Vector3 selectedPos = gI.selected.position;
					selectedPos.y = gI.selected.position.y + (adjust * 2);
					gI.selected.position = selectedPos;
					
					string tag = gI.selected.tag;
					
					// The grid slot at the old level is emptied before level changes and filled at
					// the new level afterwards; in the other order the old slot would stay marked
					// as occupied.
					if (tag == "Obstacle") {
						Obstacle ob = gI.selected.GetComponent(typeof(Obstacle)) as Obstacle;
						g.tileInstances[ob.tileX, ob.tileZ].SetEmpty(ob.level);
						ob.level = ob.level + adjust;
						g.tileInstances[ob.tileX, ob.tileZ].Set(ob.level, gI.selected.gameObject);
						
					} else if (tag == "Receiver") {
						Receiver re = gI.selected.GetComponent(typeof(Receiver)) as Receiver;
						g.tileInstances[re.tileX, re.tileZ].SetEmpty(re.level);
						re.level = re.level + adjust;
						g.tileInstances[re.tileX, re.tileZ].Set(re.level, gI.selected.gameObject);
						
					} else if (tag == "Laser") {
						// The Laser component sits on a child object, so it is fetched with
						// GetComponentInChildren, unlike the Obstacle and Receiver lookups.
						Laser la = gI.selected.GetComponentInChildren(typeof(Laser)) as Laser;	
						g.tileInstances[la.tileX, la.tileZ].SetEmpty(la.level);
						la.level = la.level + adjust;
						g.tileInstances[la.tileX, la.tileZ].Set(la.level, gI.selected.gameObject);
						
					} else if (tag == "Pillar") {
						(gI.selected.GetComponent(typeof(Pillar)) as Pillar).level = (gI.selected.GetComponent(typeof(Pillar)) as Pillar).level + adjust;
						
						// The Pillar component is on the selected object, so its transform is the
						// selected transform: pressing up adds 2 to the y scale, and the three y
						// changes (+2 above, -2 here, +1 below) give a net y shift of +1.
						float h = (gI.selected.GetComponent(typeof(Pillar)) as Pillar).transform.localScale.y + (adjust * 2);
						Vector3 scale = (gI.selected.GetComponent(typeof(Pillar)) as Pillar).transform.localScale;
						scale.y = h;
						(gI.selected.GetComponent(typeof(Pillar)) as Pillar).transform.localScale = scale;
					
						float posY = gI.selected.position.y - (adjust * 2);
						Vector3 pillarPos = gI.selected.position;
						pillarPos.y = posY;
						gI.selected.position = pillarPos;
						
						float levelY = (gI.selected.GetComponent(typeof(Pillar)) as Pillar).transform.position.y + adjust;
						Vector3 levelPos = (gI.selected.GetComponent(typeof(Pillar)) as Pillar).transform.position;
						levelPos.y = levelY;
						(gI.selected.GetComponent(typeof(Pillar)) as Pillar).transform.position = levelPos;
					}
				}
				
				// Only a selected receiver reacts to the right arrow.
				if (gI.selected != null && gI.selected.tag == "Receiver" ) {
					if (Input.GetKeyDown(KeyCode.RightArrow)) {
				 		(gI.selected.GetComponent(typeof(Receiver)) as Receiver).ChangeLaser();
					}
				}
				
				// This runs on every frame that GameInput reports a FieldTile hit, so a selected
				// obstacle follows the pointer tile by tile; only x and z take the tile's
				// position, the piece keeps its height, and its selector is moved along with it.
				if (gI.selected != null && gI.selected.tag == "Obstacle" && gI.hitTransform != null && gI.hitTransform.tag == "FieldTile") {
					Obstacle ob = gI.selected.GetComponent(typeof(Obstacle)) as Obstacle;
					
					g.tileInstances[ob.tileX, ob.tileZ].SetEmpty(ob.level);
					Vector3 selectedPos = gI.selected.position;
					selectedPos.x = g.tileInstances[gI.hitTileX, gI.hitTileZ].position.x;
					selectedPos.z = g.tileInstances[gI.hitTileX, gI.hitTileZ].position.z;
					gI.selected.position = selectedPos;
					Vector3 selectorPos = ob.selector.position;
					selectorPos.x = g.tileInstances[gI.hitTileX, gI.hitTileZ].position.x;
					selectorPos.z = g.tileInstances[gI.hitTileX, gI.hitTileZ].position.z;
					ob.selector.position = selectorPos;
					ob.tileX = gI.hitTileX;
					ob.tileZ = gI.hitTileZ;
					g.tileInstances[ob.tileX, ob.tileZ].Set(ob.level, gI.selected.gameObject);
					
				} else if (gI.selected != null && gI.selected.tag == "Receiver" && gI.hitTransform != null && gI.hitTransform.tag == "FieldTile") {
					Receiver re = gI.selected.GetComponent(typeof(Receiver)) as Receiver;
					
					g.tileInstances[re.tileX, re.tileZ].SetEmpty(re.level);
					Vector3 selectedPos = gI.selected.position;
					selectedPos.x = g.tileInstances[gI.hitTileX, gI.hitTileZ].position.x;
					selectedPos.z = g.tileInstances[gI.hitTileX, gI.hitTileZ].position.z;
					gI.selected.position = selectedPos;
					Vector3 selectorPos = re.selector.position;
					selectorPos.x = g.tileInstances[gI.hitTileX, gI.hitTileZ].position.x;
					selectorPos.z = g.tileInstances[gI.hitTileX, gI.hitTileZ].position.z;
					re.selector.position = selectorPos;
					re.tileX = gI.hitTileX;
					re.tileZ = gI.hitTileZ;
					g.tileInstances[re.tileX, re.tileZ].Set(re.level, gI.selected.gameObject);
				}		
			}
			
			// The labels show Euler angles in degrees; mirrors report the child Mirror's rotation
			// and lasers their laserCannon's, rather than the rotation of the selected root.
			if (gI.selected == null) {
				angleDisplayX.text = "-";
				angleDisplayY.text = "-";
			} else if (	gI.selected.tag == "Mirror" ||
						gI.selected.tag == "MirrorTurnable" || 
						gI.selected.tag == "MirrorMoveable"	){
				angleDisplayX.text = string.Empty + (gI.selected.GetComponentInChildren(typeof(Mirror)) as Mirror).transform.eulerAngles.x;
				angleDisplayY.text = string.Empty + (gI.selected.GetComponentInChildren(typeof(Mirror)) as Mirror).transform.eulerAngles.y;
			} else if (	gI.selected.tag == "Laser"	) {
					angleDisplayX.text = string.Empty + (gI.selected.GetComponentInChildren(typeof(Laser)) as Laser).laserCannon.transform.eulerAngles.x;
					angleDisplayY.text = string.Empty + (gI.selected.GetComponentInChildren(typeof(Laser)) as Laser).laserCannon.transform.eulerAngles.y;
			} else {
				angleDisplayX.text = string.Empty + gI.selected.eulerAngles.x;
				angleDisplayY.text = string.Empty + gI.selected.eulerAngles.y;
			}
		}
	}
	
	/// <summary>
	/// Restores every pillar and mirror among the first pillarIndex and mirrorIndex instances: each
	/// is reactivated with its children, marked active and moved back to its stored tileX and
	/// tileZ. Game's offboard indices are reset only after all of them are placed.
	/// </summary>
	public virtual void PutAllOnboard () {
		
		for (int i=0; i<g.pillarIndex; i++) {
				g.pillarInstances[i].SetActiveRecursively(true);
				Pillar p = g.pillarInstances[i].GetComponent(typeof(Pillar)) as Pillar;
				p.SetActive();
				p.Move(p.tileX, p.tileZ);
		}
		for (int i=0; i<g.mirrorIndex; i++) {
				g.mirrorInstances[i].SetActiveRecursively(true);
				Mirror m = g.mirrorInstances[i].GetComponentInChildren(typeof(Mirror)) as Mirror;
				m.SetActive();
				m.Move(m.tileX, m.tileZ);
		}
		g.ResetOffboardIndices();
	}
}
