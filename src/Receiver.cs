/*
 * A laser target on one level of a tile whose colour comes from laserID, which indexes both
 * material arrays. Explode records an undo entry, frees its tile, lowers Game's remaining receiver
 * count and swaps itself for a debris prefab; Restore reverses this for undo. The hint direction
 * is saved as text and read back with the two string methods.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Receiver : MonoBehaviour {

	public int tileX;
	public int tileZ;

	public int level;
	
	public Vector3 hintVector;
	
	public bool isActivated;
	public bool hasShownHint;

	public Transform selector;

	public int id;
	public int laserID;

	public Material[] particleMaterials;
	public Material[] receiverMaterials;

	public GameObject hintPrefab;
	public GameObject receiverExplodePrefab;
	
	public GameObject hintObject;

	private static float animationInterval = 2.0f;
	
	private bool isActive;
	private Color originalColor;
	private Game g;
	private float animationValue;
	private Transform nucleus;
	private State state;
	
	public void Awake() {
		g = GameObject.Find("/Game").GetComponent(typeof(Game)) as Game;
		nucleus = transform.Find("ReceiverNucleus").transform;
		
		selector = g.SetupSelector(transform.gameObject, transform.gameObject.tag);
		selector.gameObject.active = false;
		// The added OffboardHandler shares this selector, so the receiver can be hidden or shown
		// together with it.
		OffboardHandler offboardHandler = transform.gameObject.AddComponent(typeof(OffboardHandler)) as OffboardHandler;
		offboardHandler.selector = selector;
	}
	
	public void Start () {
		state = GameObject.Find("/State(Clone)").GetComponent(typeof(State)) as State;
		SetLaser(laserID);
	}

	public void Update () {	
		nucleus.Rotate(new Vector3(1.0f, 2.0f, 3.0f));
	}

	public void SetLaser(int laser) {
		laserID = laser;
		transform.renderer.material = receiverMaterials[laserID];
		nucleus.renderer.material = particleMaterials[laserID]; 
	}
	
	public void ChangeLaser() {
		// Cycles through colours 0 to 3 and wraps from 3 back to 0, so both material arrays need
		// at least four entries.
		if (laserID == 3)
			laserID = 0;
		else
			laserID++;
		SetLaser(laserID);
	}
	
	public void Explode(Vector3 hint, int laser) {
		g.AddUndo(laser, -1, id);
		g.tileInstances[tileX, tileZ].SetEmpty(level);
		
		// The direction of the hitting laser is recorded only when running in the Windows editor.
		if (Application.platform == RuntimePlatform.WindowsEditor)
			hintVector = hint.normalized;
			
		g.receiverActual--;
		if (hintObject != null)
			Destroy(hintObject);
			
		GameObject explOb = Instantiate(receiverExplodePrefab, transform.position, Quaternion.identity) as GameObject; 
		ReceiverExplode re = explOb.GetComponent(typeof(ReceiverExplode)) as ReceiverExplode;
		re.materialIndex = laserID;
		
		transform.gameObject.SetActiveRecursively(false);
		state.PlaySound(4);
	}
	
	//used in undo method
	public void Restore() {
		transform.gameObject.SetActiveRecursively(true);
		// If a pillar at least as high as this receiver now stands on the tile, that pillar and
		// any mirror on top of it are moved elsewhere on the board before the receiver takes back
		// its slot; a mirror on this level is moved the same way.
		if (g.tileInstances[tileX, tileZ].IsPillar() && g.tileInstances[tileX, tileZ].GetPillar().level >= level) {
			if (g.tileInstances[tileX, tileZ].IsMirrorAbovePillar())
				g.tileInstances[tileX, tileZ].GetMirror(g.tileInstances[tileX, tileZ].GetPillar().level + 1).SetOnBoard();
			g.tileInstances[tileX, tileZ].GetPillar().SetOnBoard();
		}
		else if (!g.tileInstances[tileX, tileZ].IsPillar() && !g.tileInstances[tileX, tileZ].IsEmpty(level))
			g.tileInstances[tileX, tileZ].GetMirror(level).SetOnBoard();
		g.tileInstances[tileX, tileZ].Set(level, transform.gameObject);
		g.receiverActual++;
		
		if (hasShownHint)
			ShowHint();
	}

	public void ShowHint() {
		hintObject = Instantiate(hintPrefab, transform.position, Quaternion.identity) as GameObject; 
		hintObject.transform.LookAt(transform.position + hintVector);
		hasShownHint = true;
	}

	public string GetHintVectorString() {
		// Every value ends with a comma, because SetHintVector only reads text that is followed by
		// a comma.
		return "" + hintVector.x + "," + hintVector.y + "," + hintVector.z + ",";
	}
	
	public void SetHintVector(string hint) {
		int lastIndex = 0;
		int lastIndexOf = 0;
		int indexOfComma = hint.IndexOf(",", 0);
		float[] hintVectorString = new float[3];
		// Each pass reads the text up to the next comma, so "1,0.5,-2," yields 1, 0.5 and -2,
		// while a final value with no trailing comma is skipped and stays 0.
		while (indexOfComma != -1) {
			hintVectorString[lastIndex] = UnityBuiltins.parseFloat(hint.Substring(lastIndexOf, indexOfComma - lastIndexOf));
			lastIndexOf = indexOfComma + 1;
			indexOfComma = hint.IndexOf(",", lastIndexOf);
			lastIndex++;
		}
		hintVector = new Vector3(hintVectorString[0], hintVectorString[1], hintVectorString[2]);
	}

}
