/*
 * A movable board piece that occupies level 0 of a tile in Game's tile grid. Move releases the old
 * tile, claims the new one and marks the pillar dirty, and the next FixedUpdate then asks Game to
 * recheck the lasers once. SetOnBoard places a pillar from stock on the first free tile, and
 * SetInactive returns it to stock.
 */
using UnityEngine;

[System.Serializable]
public class Pillar : MonoBehaviour {
	
	public object id;
	
	public int tileX;
	public int tileZ;
	
	public int level;
	
	public Transform selector;
	
	public bool isOffboard;
	public bool isDragged;
	
	private bool isActive;
	private bool isDirty;

	private Game g;
	private GameInput gI;
	private State state;

	public Pillar() {
		isActive = true;
	}
	
	public void Awake() {
		g = GameObject.Find("/Game").GetComponent(typeof(Game)) as Game;
		gI = GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
		selector = g.SetupSelector(transform.gameObject, transform.gameObject.tag);
	}
	
	public void Start() {
		state = GameObject.Find("/State(Clone)").GetComponent(typeof(State)) as State;
		if (isOffboard && isActive)
			SetInactive();
	}
	
	public void Update () {	
	}
	
	public void FixedUpdate() {
		if (isDirty) {
			isDirty = false;
			g.ValidateLasers();
		}
	}

	public void SetInactive() {
		// Frees the level-0 tile the pillar stood on, so that tile counts as empty again. A pillar
		// still in stock stands on no tile.
		if (!isOffboard)
			g.tileInstances[tileX, tileZ].SetEmpty(0);
		isOffboard = true;
		transform.gameObject.SetActiveRecursively(false);
		selector.gameObject.active = false;
		isActive = false;
	}
	
	public void SetActive() {
		selector.gameObject.active = true;
		isActive = true;
	}

	public void Move(int newTileX, int newTileZ) {
		// A pillar in stock or already hidden holds no tile, so only an active pillar on the board
		// frees its old one.
		if (isActive && !isOffboard)
			g.tileInstances[tileX, tileZ].SetEmpty(0);
		isOffboard = false;
		Vector3 position = transform.position;
		position.x = g.tileInstances[newTileX, newTileZ].position.x;
		transform.position = position;
		position = transform.position;
		position.z = g.tileInstances[newTileX, newTileZ].position.z;
		transform.position = position;
		tileX = newTileX;
		tileZ = newTileZ;
		g.tileInstances[tileX, tileZ].Set(0, transform.gameObject);
		isDirty=true;
		state.PlaySound(2);
		isDragged = false;
	}
	
	public void SetYPos() {
		Vector3 position = transform.position;
		// The height is two units above the tile plus the level, so level 1 gives y 3.
		position.y = 2f + level;
		transform.position = position;
	}
	
	public void SetOnBoard() {
		// Scans 21 by 11 tiles column by column; pushing both counters past their limits after the
		// first empty level-0 tile ends both loops.
		for (int x=0; x < 21; x++)
			for (int z=0; z < 11; z++)
				if (g.tileInstances[x, z] != null)
					if (g.tileInstances[x, z].IsEmpty(0)) {
						Move(x, z);
						SetActive();
						gI.SwapSelection(transform);
						x = 21;
						z = 11;
					}
	}
}
