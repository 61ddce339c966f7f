/*
 * A short-lived text popup: Initialize sets its message, Start records the spawn time, and Update
 * fades text and background together before destroying the object.
 */
using UnityEngine;

[System.Serializable]
public class Note : MonoBehaviour { 
	
	private static float duration = 2.5f;
	
	private State state;
	private GUIText note;
	private GUITexture background;
	
	private float startTime;
	
	public void Awake() {
		note = GetComponent(typeof(GUIText)) as GUIText;
		background = GetComponentInChildren(typeof(GUITexture)) as GUITexture;
	}
	
	public void Start () {
		state = GameObject.Find("/State(Clone)").GetComponent(typeof(State)) as State;
		startTime = Time.time;
	}

	public void Update () {
		if (Time.time >= startTime + duration) {
			Destroy(gameObject);
		}
		else {
			// Alpha is left alone for the first 0.5 s, then falls from 0.5 to 0 over the remaining
			// 2 s; at 1.5 s the fraction is 1.0 / 2.0, which gives alpha 0.25.
			if (Time.time - startTime > 0.5f) {
				float alphaVal = Mathf.Lerp(0.5f, 0.0f, ((Time.time - startTime) - 0.5f) / (duration - 0.5f));
				Color col = note.material.color;
				col.a = alphaVal;
				note.material.color = col;
				
				col = background.color;
				col.a = alphaVal;
				background.color = col;				
			}
		}
	}
	
	public void Initialize(string text) {
		note.text = text;
	}

}
