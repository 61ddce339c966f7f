/*
 * Raises this object by 0.5 units at Start when the selected transform is tagged as a mirror type
 * or a laser.
 */
using UnityEngine;

[System.Serializable]
public class Selector : MonoBehaviour {
	public Transform selected;
	
	public virtual void Start() {
		if(selected.tag == "Mirror" || selected.tag == "MirrorTurnable" || selected.tag == "MirrorMoveable" || selected.tag == "Laser") {
			float decalDistance = 0.5f;
			// Фикс местоположения меша тайла
			Vector3 position = transform.position;
			position.y += decalDistance;
			transform.position = position;
		}
	}
}
