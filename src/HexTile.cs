/*
 * Keeps the game objects stacked on one hex tile in a four-slot array, one per level. Slot 0 holds
 * the base object, either a Pillar or an object with a Mirror child. Pillar queries read the
 * pillar's level and inspect slot level plus one. Set and SetEmpty write slots, and the other
 * methods only read them.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HexTile{
	public int tileID;
	public Vector3 position;
	/// <summary>
	/// Levels 0 to 3 are valid indexes, and a null slot means that level is empty.
	/// </summary>
	private GameObject[] references;

	public HexTile(int id, Vector3 pos){
		references = new GameObject[4];
		tileID = id;
		position = pos;
	}

	public virtual bool IsEmpty(int level){
		return references [level] == null;
	}

	public virtual bool IsEmptyBelow(int level){
		bool empty = true;
		// Walks down inclusively, so level 2 checks slots 2, 1 and 0.
		for (int i = level; i >= 0; i--) {
			if(!IsEmpty(i))
				empty = false;
		}
		return empty;
	}

	public virtual bool IsEmptyAbovePillar(){
		// Slot 0 must hold a Pillar; with a pillar at level 1 this checks slot 2.
		int level = ((Pillar)references[0].GetComponent(typeof(Pillar))).level;
		return references [level + 1] == null;
	}

	public virtual bool IsMirrorAbovePillar(){
		int level = ((Pillar)references[0].GetComponent(typeof(Pillar))).level;
		return (references [level+1] != null) 
			&& ((Mirror) references [level+1].GetComponentInChildren(typeof(Mirror)) != null);
	}

	public virtual bool IsMirrorOrLaserAbovePillar(){
		int level = ((Pillar)references[0].GetComponent(typeof(Pillar))).level;
		return (references [level+1] != null) 
			&& (((Mirror) references [level+1].GetComponentInChildren(typeof(Mirror)) != null)
				||( ((Laser) references [level+1].GetComponentInChildren(typeof(Laser)) != null)));
	}

	public virtual bool IsPillar(){
		return (references[0] != null) 
				&& ((Pillar)references[0].GetComponent(typeof(Pillar))) != null;
	}

	public virtual bool IsMirror(){
		// && binds tighter than ||, so this means a mirror above a pillar, or a mirror directly on
		// slot 0.
		return (IsPillar()) && IsMirrorAbovePillar() || (references [0] != null) && ((Mirror) references [0].GetComponentInChildren(typeof(Mirror)) != null);
	}

	public virtual Pillar GetPillar(){
		return (Pillar)references [0].GetComponent(typeof(Pillar));
	}

	public virtual Mirror GetMirror(int level){
		return (Mirror) references [level].GetComponentInChildren(typeof(Mirror));
	}

	public virtual Mirror GetMirror(){
		Mirror mirror; 

		if (IsPillar () && IsMirrorAbovePillar ()) {
			int level = ((Pillar)references [0].GetComponent (typeof(Pillar))).level;
			mirror = (Mirror)references [level + 1].GetComponentInChildren (typeof(Mirror));
		} else {
			mirror = (references [0]==null)?null:(Mirror)references [0].GetComponentInChildren (typeof(Mirror));
		}
		return mirror;
	}

	public virtual void SetEmpty(int level){
		references [level] = null;

	}

	public virtual void Set(int level, GameObject @ref){
		references [level] = @ref;
	}

}
