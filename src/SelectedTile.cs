/*
 * Shows a highlight over a tile: Start tints both materials by type, Update raises it, then fades
 * it out and destroys its game object. Awake places it at height 0.7. Update uses
 * selectedTileDirection as the phase flag: 1 means rising, 0 means fading. The mesh renderer needs
 * at least two materials.
 */
using UnityEngine;

[System.Serializable]
public class SelectedTile : MonoBehaviour {
	/*
	type:
	0 - disabled
	1 - not allowed
	2 - allowed
	*/
	
	
	private int selectedTileDirection = 1;
	/// <summary>
	/// Time the current phase began; reset when rising switches to fading.
	/// </summary>
	private float selectedTileStartTime;
	/// <summary>
	/// Values other than 0 to 2 leave the material colours unchanged.
	/// </summary>
	public int type;
	
	public virtual void Awake() {
		float decalDistance = 0.7f;
		// Фикс местоположения меша тайла
		Vector3 position = transform.position;
		position.y = decalDistance;
		transform.position = position;
	}
	
	public virtual void Start() {
		selectedTileStartTime = Time.time;
		if(type == 0) {
			transform.renderer.materials[0].color = new Color(1, 1, 1, 0.7f);
			transform.renderer.materials[1].color = new Color(1, 1, 1, 0.7f);
		} 
		else if(type == 1) {
			transform.renderer.materials[0].color = new Color(1, 0, 0, 0.7f);
			transform.renderer.materials[1].color = new Color(1, 0, 0, 0.7f);
		}
		else if(type == 2) {
			transform.renderer.materials[0].color = new Color(0, 1, 0, 0.7f);
			transform.renderer.materials[1].color = new Color(0, 1, 0, 0.7f);
		}
	}
	
	public virtual void Update() {		
		if(selectedTileDirection == 1) {
			// The factor (Time.time - start) * 5 reaches 1 after 0.2 s, and Mathf.Lerp clamps it,
			// so y lands exactly on 0.9, which the equality check below needs.
			var decalDistance = Mathf.Lerp(0.7f, 0.9f, (Time.time - selectedTileStartTime) * 5f);
			Vector3 position = transform.position;
			position.y = decalDistance;
			transform.position = position;
		}
		else if(selectedTileDirection == 0) {
			// Fades alpha from 0.7 to 0 over one second, e.g. 0.35 at half a second; clamping
			// makes it exactly 0, which triggers the destroy.
			var alphaColor = Mathf.Lerp(0.7f, 0.0f, (Time.time - selectedTileStartTime) * 1f);
			var curColor = transform.renderer.materials[0].color;
			curColor.a = alphaColor;
			transform.renderer.materials[0].color = curColor;
			
			curColor = transform.renderer.materials[1].color;
			curColor.a = alphaColor;
			transform.renderer.materials[1].color = curColor;
		}
		
		if(selectedTileDirection == 1) {
			if(transform.position.y == 0.9f) {
				selectedTileDirection = 0;
				selectedTileStartTime = Time.time;
			}
		} else if(selectedTileDirection == 0) {
			if(transform.renderer.materials[0].color.a == 0) Destroy(transform.gameObject);
		}
	}
}
