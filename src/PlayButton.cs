/*
 * Starts the centred level from the level selection screen. A touch on a playable level calls
 * PlayLevel, which switches the mode to dialog so no button reacts again, spawns a full-screen dim
 * overlay and starts loading; Update then fades the overlay and the loading image in and loads
 * scene 2 once the fade completes.
 */
using UnityEngine;

[System.Serializable]
public class PlayButton : MonoBehaviour {
	
	public GameObject dialogBoxDimPrefab;

	private GameInput gI;
	private State state;
	private Levels levels;
	
	private GUITexture playButton;
	private GUITexture dialogBoxDim;
	private GameObject dimObject;
	private float dimStartTime;
	private GUITexture loadingTexture;
	private bool isLoading;
	
	public void Awake() {
		gI = GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
		playButton = GetComponent(typeof(GUITexture)) as GUITexture;
		loadingTexture = GameObject.Find("/Loading").GetComponent(typeof(GUITexture)) as GUITexture;
		levels = GameObject.Find("/Levels").GetComponent(typeof(Levels)) as Levels;
		Color loadingColor = loadingTexture.color;
		loadingColor.a = 0;
		// The loading image starts invisible and only appears during the fade.
		loadingTexture.color = loadingColor;
	}
	
	public void Start() {
		state = GameObject.Find("/State(Clone)").GetComponent(typeof(State)) as State;
	}
	
	public void Update () {
		if (state.gameMode != "dialog" && gI.isTouchDown[0] && playButton.HitTest(gI.touchPosition[0])
				&& state.isLevelPlayable(levels.centerPosition)) {
			PlayLevel();
		}
		if (isLoading) {
			Color dimColor = dialogBoxDim.color;
			// The factor 4 makes the fade last 0.25 s; at 0.125 s the alpha is 0.25.
			dimColor.a = Mathf.Lerp(0.0f, 0.5f, (Time.time - dimStartTime) * 4);
			dialogBoxDim.color = dimColor;
			Color loadingColor = loadingTexture.color;
			loadingColor.a = Mathf.Lerp(0.0f, 0.5f, (Time.time - dimStartTime) * 4);
			loadingTexture.color = loadingColor;
			// Lerp clamps at its end value, so this check becomes true exactly when the fade has
			// finished.
			if (dialogBoxDim.color.a == 0.5f) {
				state.gameMode = "play";
				Application.LoadLevel(2);
			}
		}
	}
	
	public void PlayLevel() {
		state.PlaySound(5);
		state.gameMode = "dialog";
		state.level = levels.centerPosition;
		dimObject = Instantiate(dialogBoxDimPrefab) as GameObject;
		dialogBoxDim = dimObject.GetComponent(typeof(GUITexture)) as GUITexture;
		Rect inset = dialogBoxDim.pixelInset;
		inset.width = Screen.width;
		inset.height = Screen.height;
		dialogBoxDim.pixelInset = inset;
		Color dimColor = dialogBoxDim.color;
		dimColor.a = 0;
		dialogBoxDim.color = dimColor;
		dimStartTime = Time.time;
		isLoading = true;
		// Ads are shown only while product 0 has not been acquired.
		if (!state.jniBridge.IsProductAcquired(0))  {
			state.ShowAd();
			state.LoadInterstitial();
		}
		state.jniBridge.googleAnalytics.LogScreen("play level " + state.level);
	}
}
