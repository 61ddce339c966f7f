/*
 * Shows one of nine named scene objects at a time and steps to the next one on each up-arrow
 * press. Awake hides all but the first, Mirror, and current starts at 0.
 */
using UnityEngine;

[System.Serializable]
public class Foto : MonoBehaviour {
	[System.NonSerialized]
	private static int size = 9;
	
	private GameObject[] objects;
	private int current;
	
	/// <summary>
	/// The array is sized from the static size field, which has to match the nine lookups in Awake.
	/// </summary>
	public Foto() {
		objects = new GameObject[size];
	}
	
	public virtual void Awake () {
		objects[0] = GameObject.Find("Mirror");
		
		objects[1] = GameObject.Find("MirrorMoveable");
		objects[1].SetActiveRecursively(false);
		
		objects[2] = GameObject.Find("MirrorTurnable");
		objects[2].SetActiveRecursively(false);
		
		objects[3] = GameObject.Find("Pillar");
		objects[3].SetActiveRecursively(false);
		
		objects[4] = GameObject.Find("Receiver");
		objects[4].SetActiveRecursively(false);
		
		objects[5] = GameObject.Find("Laser");
		objects[5].SetActiveRecursively(false);
		
		objects[6] = GameObject.Find("LaserYellow");
		objects[6].SetActiveRecursively(false);
		
		objects[7] = GameObject.Find("ReceiverYellow");
		objects[7].SetActiveRecursively(false);
		
		objects[8] = GameObject.Find("Obstacle");
		objects[8].SetActiveRecursively(false);	
	}
	
	public virtual void Update () {
		if (Input.GetKeyDown(KeyCode.UpArrow)) {
			objects[current].SetActiveRecursively(false);
			
			// Wraps past the last slot: with size 9, current 8 becomes 0, so the cycle repeats.
			if (current < (size-1)) {
				current++;
			} else {
				current = 0;
			}

			objects[current].SetActiveRecursively(true);
		}
	}
}
