/*
 * Shrinks a GUI texture on screens narrower than 1600 pixels by scaling its offset and its
 * texture-based size; an 800-pixel-wide screen gives ratio 0.5, while wider screens keep 1.
 */
using UnityEngine;

[System.Serializable]
public class ScreenSizeModifierImage : MonoBehaviour {

	private GUITexture tex;
	
	private float guiRatio;
	
	public void Awake() {
		guiRatio = Mathf.Min(1.0f, Screen.width / 1600.0f);
		
		tex = GetComponent(typeof(GUITexture)) as GUITexture;
		Rect inset = tex.pixelInset;
		inset.x = inset.x * guiRatio;
		inset.y = inset.y * guiRatio;
		inset.width = tex.texture.width * guiRatio;
		inset.height = tex.texture.height * guiRatio;
		tex.pixelInset = inset;
	}
}
