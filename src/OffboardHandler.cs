/*
 * Hides or shows an object and its selector as a pair; Start hides objects flagged as off the
 * board, and isActive stops that happening twice.
 */
using UnityEngine;

[System.Serializable]
public class OffboardHandler : MonoBehaviour {
	
	public bool isOffboard;
	public Transform selector;

	private bool isActive;
	
	public OffboardHandler() {
		isActive = true;
	}
	
	public void Start() {
		if (isOffboard && isActive)
			SetInactive();
	}

	public void SetInactive() {
		isOffboard = true;
		transform.gameObject.SetActiveRecursively(false);
		selector.gameObject.active = false;
		isActive = false;
	}
	
	public void SetActive() {
		isOffboard = false;
		transform.gameObject.SetActiveRecursively(true);
		selector.gameObject.active = true;
		isActive = true;
	}
}
