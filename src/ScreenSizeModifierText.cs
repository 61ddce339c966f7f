/*
 * Scales a GUI text's pixel offset by the screen width over 1600, capped at 1, so the text keeps
 * its place on narrow screens.
 */
using UnityEngine;

[System.Serializable]
public class ScreenSizeModifierText : MonoBehaviour {

	private GUIText text;
	
	private float guiRatio;
	
	public void Awake() {
		guiRatio = Mathf.Min(1.0f, Screen.width / 1600.0f);
		
		text = GetComponent(typeof(GUIText)) as GUIText;
		Vector2 offset = text.pixelOffset;
		offset.x = offset.x * guiRatio;
		offset.y = offset.y * guiRatio;
		text.pixelOffset = offset;
	}
}
