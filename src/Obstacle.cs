/*
 * A static blocker that, on Awake, asks Game for a selector matching its tag and keeps that
 * selector hidden.
 */
using UnityEngine;

[System.Serializable]
public class Obstacle : MonoBehaviour {
	
	public int tileX;
	public int tileZ;
	
	public int level;
	
	public Transform selector;

	private Game g;
	
	public void Awake() {
		g = GameObject.Find("/Game").GetComponent(typeof(Game)) as Game;
		selector = g.SetupSelector(transform.gameObject, transform.gameObject.tag);
		selector.gameObject.active = false;
	}
}
