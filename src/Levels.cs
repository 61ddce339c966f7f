/*
 * Shows the level list as a ring of boxes turned around a shared center, which the player drags,
 * flings and lets snap onto a box. Each frame a horizontal delta in drag units is applied twice:
 * Move turns the live boxes by it, and Update adds it to currentPosition, which is -stepSize × n
 * when box n is centered. Only boxes within three places of centerPosition exist at a time.
 * Crossing a half step creates a box on the far side and destroys one on the near side. Input,
 * buttons and the state object are looked up by scene path, so Awake and Start must run before
 * Update.
 */
using System;

[Serializable]
public class Levels : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Index of the box nearest the center; it decides which level PlayLevel starts and which box a
    /// tap can animate.
    /// </summary>
    public int centerPosition;
    public UnityEngine.GameObject levelBoxPrefab;
    private static float stepSize;
    /// <summary>
    /// levelBoxInstances has one slot per level and is indexed by level number.
    /// </summary>
    private static int maxBoxes = State.numberOfLevels;
    private static int maxInstances = 7;
    /// <summary>
    /// Boxes turn about the vertical axis through this point, so they travel on a circle.
    /// </summary>
    private static UnityEngine.Vector3 rotationCenter = new UnityEngine.Vector3(0, 0, 3);
    private static UnityEngine.Vector3 startPosition = new UnityEngine.Vector3(0, 0, 7.5f);
    /// <summary>
    /// currentPosition when the last box is centered, -(maxBoxes - 1) × stepSize; with 20 levels
    /// that is -6460.
    /// </summary>
    private static float stepSizeLimit;
    private static UnityEngine.Vector2 stepSizeVector;
    /// <summary>
    /// Degrees turned per drag unit, 0.2 × state.guiRatioX, so one 340-unit step turns a box 68 ×
    /// guiRatioX degrees.
    /// </summary>
    private static float moveModifier;
    private GameInput gI;
    private State state;
    private UnityEngine.ParticleEmitter particleSys;
    private UnityEngine.GameObject[] levelBoxInstances;
    /// <summary>
    /// 0 centers level 0 and -stepSize × n centers level n; drag clamping keeps it within half a
    /// step beyond either end.
    /// </summary>
    private float currentPosition;
    /// <summary>
    /// Offset for this frame; Update adds its x to currentPosition and then zeroes it.
    /// </summary>
    private UnityEngine.Vector2 lastPositionDelta;
    private UnityEngine.Vector2 smoothOutDelta;
    private float snapDelta;
    private float snapDeltaSum;
    private float snapStartTime;
    private float moveStartTime;
    private float lastPositionTime;
    private int currentInstances;
    private bool isPlayable = true;
    /// <summary>
    /// Motion phases: a drag clears all three flags, release starts smoothing, smoothing hands over
    /// to snapping, and snapping ends in stopped.
    /// </summary>
    private bool isSnapping;
    private bool isSmoothingOut;
    private bool isStopped = true;
    private float positionSmoothOutTime = 0.5f;
    private UnityEngine.GUITexture playButton;
    private PlayButton playButtonScript;
    private UnityEngine.GUITexture buyProductButton;
    /// <summary>
    /// Set when a touch starts on the centered box; with centerBoxCurrentPosition it tells a tap
    /// from a drag on release.
    /// </summary>
    private bool centerBoxTouched;
    private float centerBoxCurrentPosition;
    public void Awake() {
        this.gI = UnityEngine.GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
        this.playButtonScript = UnityEngine.GameObject.Find("/PlayButton").GetComponent<PlayButton>();
        this.playButton = this.playButtonScript.GetComponent<UnityEngine.GUITexture>();
        this.buyProductButton = UnityEngine.GameObject.Find("/BuyProduct").GetComponent<UnityEngine.GUITexture>();
        this.particleSys = UnityEngine.GameObject.Find("/ParticleSystem").GetComponent<UnityEngine.ParticleEmitter>();
    }
    public void Start() {
        // The state object is an instantiated clone, so it is found by its clone name, here in
        // Start rather than Awake.
        this.state = UnityEngine.GameObject.Find("/State(Clone)").GetComponent<State>();
        stepSizeVector = new UnityEngine.Vector2(340, 0);
        stepSize = 340;
        stepSizeLimit = -(maxBoxes - 1) * stepSize;
        moveModifier = 0.2f * this.state.guiRatioX;
        this.levelBoxInstances = new UnityEngine.GameObject[maxBoxes];
        // Creates boxes only from three before to three after the last played level, clamped to
        // the level range; e.g. last level 1 gives boxes 0 to 4.
        var min = UnityEngine.Mathf.Max(this.state.lastLevelPlayed - 3, 0);
        var max = UnityEngine.Mathf.Min(this.state.lastLevelPlayed + 4, maxBoxes);
        for (var i = min; i < max; i++) {
            this.levelBoxInstances[i] = UnityEngine.Object.Instantiate(this.levelBoxPrefab, startPosition, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            this.SetText(i);
            // Each box spawns at startPosition and is turned by its distance in steps from the
            // last played level, which keeps that level's box in front.
            this.Move(this.levelBoxInstances[i], stepSizeVector * (i - this.state.lastLevelPlayed));
            this.currentInstances++;
        }
        this.centerPosition = this.state.lastLevelPlayed;
        // Puts currentPosition in line with the centered box, e.g. level 4 gives -1360.
        this.currentPosition = -stepSizeVector.x * this.centerPosition;
        // When product 0 is owned, the buy button and ads are hidden; otherwise ads are set up and
        // an interstitial is shown.
        if (this.state.jniBridge.IsProductAcquired(0)) this.buyProductButton.gameObject.active = false;
        this.centerBoxTouched = false;
        this.centerBoxCurrentPosition = 0;
        if (this.state.jniBridge.IsProductAcquired(0))
            this.state.HideAd();
        else {
            this.state.InitializeAds();
            this.state.ShowTapForTapInterstitial();
        }
        this.state.jniBridge.googleAnalytics.LogScreen("levels");
    }
    public void Update() {
        UnityEngine.RaycastHit hit;
        // A touch start whose raycast (length 100, layer mask 512) hits the centered box records
        // where the carousel stood at that moment.
        if (this.gI.isTouchDown[0])
            if (UnityEngine.Physics.Raycast(UnityEngine.Camera.main.ScreenPointToRay(this.gI.touchPosition[0]), out hit, 100, 512) && hit.collider.gameObject == this.levelBoxInstances[this.centerPosition]) {
                this.centerBoxTouched = true;
                this.centerBoxCurrentPosition = this.currentPosition;
            }
        var newY = 0.0f;
        var newAlpha = 0.0f;
        if (this.gI.isTouchUp[0]) {
            this.isSmoothingOut = true;
            this.moveStartTime = 0;
            // Counts as a tap, and plays the box animation, only if the carousel moved less than
            // 30 units since the touch began and the level is playable.
            if (this.centerBoxTouched && UnityEngine.Mathf.Abs(this.centerBoxCurrentPosition - this.currentPosition) < 30 &&
                this.state.isLevelPlayable(this.centerPosition)) this.levelBoxInstances[this.centerPosition].animation.Play();
            this.centerBoxTouched = false;
        } else if (this.gI.isTouchMoved[0] && this.currentPosition <= 1 && this.currentPosition >= stepSizeLimit - 1) {
            if (this.moveStartTime == 0) this.moveStartTime = UnityEngine.Time.time;
            this.lastPositionTime = UnityEngine.Time.time;
            this.lastPositionDelta = this.gI.touchPositionDelta[0] * 2;
            // Past the first or the last box the carousel goes less than half a step, so it snaps
            // back to that box.
            this.lastPositionDelta.x = UnityEngine.Mathf.Clamp(this.lastPositionDelta.x, stepSizeLimit - stepSize / 2 + 1 - this.currentPosition, stepSize / 2 - 1 - this.currentPosition);
            this.smoothOutDelta = this.lastPositionDelta;
            this.Move(this.lastPositionDelta);
            this.isSmoothingOut = false;
            this.isSnapping = false;
            this.isStopped = false;
        } else if (this.isSmoothingOut)
            if (UnityEngine.Mathf.Abs(this.smoothOutDelta.x) > 5 && this.currentPosition <= 1 && this.currentPosition >= stepSizeLimit - 1) {
                // Fling: each frame the velocity shrinks by a factor of 1.05 and is clamped like a
                // drag, e.g. 100 becomes about 95.2, then 90.7, until x is 5 or less.
                this.smoothOutDelta /= 1.05f;
                this.smoothOutDelta.x = UnityEngine.Mathf.Clamp(this.smoothOutDelta.x, stepSizeLimit - stepSize / 2 + 1 - this.currentPosition, stepSize / 2 - 1 - this.currentPosition);
                this.Move(this.smoothOutDelta);
                this.lastPositionDelta = this.smoothOutDelta;
            } else {
                this.isSmoothingOut = false;
                this.isSnapping = true;
                this.snapStartTime = UnityEngine.Time.time;
                this.snapDeltaSum = 0;
                this.moveStartTime = 0;
            } else if (this.isSnapping) {
            // The C# remainder keeps the sign of currentPosition, so on the usual negative side
            // this lies in (-340, 0]; e.g. -400 gives -60.
            this.snapDelta = this.currentPosition % stepSize;
            // With levelStatus 1 the play button alpha runs from 0.5 on a centered box to 0.15
            // half a step away; 60 units off gives t ≈ 0.65 and alpha ≈ 0.38.
            if (this.state.levelStatus[this.centerPosition] == 1) {
                var newValue = UnityEngine.Mathf.Abs(this.snapDelta) <= stepSize / 2 ? UnityEngine.Mathf.Abs(this.snapDelta) : stepSize - UnityEngine.Mathf.Abs(this.snapDelta);
                newAlpha = UnityEngine.Mathf.Lerp(0.15f, 0.5f, 1.0f - newValue / (stepSize / 2));
                var tempColor = this.playButton.color;
                tempColor.a = newAlpha;
                this.playButton.color = tempColor;
            } else {
                var newValue = UnityEngine.Mathf.Abs(this.snapDelta) <= stepSize / 2 ? UnityEngine.Mathf.Abs(this.snapDelta) : stepSize - UnityEngine.Mathf.Abs(this.snapDelta);
                newAlpha = UnityEngine.Mathf.Lerp(this.playButton.color.a, 0.15f, 0.5f - newValue / (stepSize / 2));
                var tempColor = this.playButton.color;
                tempColor.a = newAlpha;
                this.playButton.color = tempColor;
            }
            // Past half a step the next box is nearer, so the offset flips sign: -300 becomes 40.
            if (UnityEngine.Mathf.Abs(this.snapDelta) > stepSize / 2) this.snapDelta = stepSize + this.snapDelta;
            // Each frame moves by the offset times the seconds since snapping began, e.g. -60 half
            // a second in gives newY -30 and a move of +30. Snapping ends once a step would cover
            // the whole remaining offset.
            newY = UnityEngine.Mathf.Lerp(0, this.snapDelta, UnityEngine.Time.time - this.snapStartTime);
            if (UnityEngine.Mathf.Abs(this.snapDelta) - UnityEngine.Mathf.Abs(newY) > 0) {
                this.lastPositionDelta = new UnityEngine.Vector2(-newY, 0);
                this.snapDeltaSum += newY;
            } else {
                this.isSnapping = false;
                this.isStopped = true;
            }
            this.Move(this.lastPositionDelta);
        }
        if (!this.isStopped && !this.isSnapping)
            if (this.playButton.color.a > 0.15f) {
                newAlpha = UnityEngine.Mathf.Lerp(this.playButton.color.a, 0.15f, (UnityEngine.Time.time - this.moveStartTime) / 2);
                var tempColor = this.playButton.color;
                tempColor.a = newAlpha;
                this.playButton.color = tempColor;
            }
        this.currentPosition += this.lastPositionDelta.x;
        // Half a step past the centered box, centerPosition advances. The box three behind is
        // destroyed, and a new one is cloned at the box three ahead and turned one step further.
        // E.g. center 5 at -1870 (5.5 steps) destroys box 2 and creates box 9.
        if (UnityEngine.Mathf.Abs(this.currentPosition) / stepSize >= this.centerPosition + 0.5f) {
            if (this.centerPosition >= 3) this.DestroyLevelBox(this.centerPosition - 3);
            if (this.centerPosition < maxBoxes - 4) {
                this.levelBoxInstances[this.centerPosition + 4] = UnityEngine.Object.Instantiate(this.levelBoxPrefab, this.levelBoxInstances[this.centerPosition + 3].transform.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
                this.SetText(this.centerPosition + 4);
                this.Move(this.levelBoxInstances[this.centerPosition + 4], stepSizeVector);
                this.currentInstances++;
            }
            this.centerPosition++;
            if (this.state.isSoundOn && !this.isSnapping) this.state.PlaySound(11);
        } else if (UnityEngine.Mathf.Abs(this.currentPosition) / stepSize < this.centerPosition - 0.5f) {
            if (this.centerPosition < maxBoxes - 3) this.DestroyLevelBox(this.centerPosition + 3);
            if (this.centerPosition >= 4) {
                this.levelBoxInstances[this.centerPosition - 4] = UnityEngine.Object.Instantiate(this.levelBoxPrefab, this.levelBoxInstances[this.centerPosition - 3].transform.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
                this.SetText(this.centerPosition - 4);
                this.Move(this.levelBoxInstances[this.centerPosition - 4], -stepSizeVector);
            }
            this.currentInstances--;
            this.centerPosition--;
            if (this.state.isSoundOn && !this.isSnapping) this.state.PlaySound(11);
        }
        // Cleared so a frame without input or motion turns nothing.
        this.lastPositionDelta = UnityEngine.Vector2.zero;
    }
    public void DestroyLevelBox(int index) {
        UnityEngine.Object.Destroy(this.levelBoxInstances[index]);
    }
    public void Move(UnityEngine.GameObject o, UnityEngine.Vector2 positionDelta) {
        o.transform.RotateAround(rotationCenter, UnityEngine.Vector3.up, positionDelta.x * moveModifier);
    }
    /// <summary>
    /// Turns every box in the live window, centerPosition - 3 to + 3 clamped to the level range, by
    /// one angle so spacing is kept. It runs before centerPosition changes within a frame, so the
    /// window matches the boxes that exist.
    /// </summary>
    public void Move(UnityEngine.Vector2 positionDelta) {
        var min = UnityEngine.Mathf.Max(0, this.centerPosition - 3);
        var max = UnityEngine.Mathf.Min(maxBoxes, this.centerPosition + 4);
        for (var i = min; i < max; i++)
            this.levelBoxInstances[i].transform.RotateAround(rotationCenter, UnityEngine.Vector3.up, positionDelta.x * moveModifier);
    }
    public void SetText(int index) {
        // Level numbers are shown 1-based, names come from state.levelNames by index, and
        // levelStatus 1 selects the box's active look.
        UnityEngine.TextMesh[] textMeshes = this.levelBoxInstances[index].GetComponentsInChildren<UnityEngine.TextMesh>();
        foreach (UnityEngine.TextMesh textMesh in textMeshes)
            if (textMesh.tag == "LevelNumber") textMesh.text = "" + (index + 1);
            else if (textMesh.tag == "LevelName") textMesh.text = "" + this.state.levelNames[index];
        if (this.state.levelStatus[index] == 1) this.levelBoxInstances[index].GetComponent<LevelBox>().SetActive();
        else this.levelBoxInstances[index].GetComponent<LevelBox>().SetInactive();
    }
    /// <summary>
    /// Starts the centered level through the play button script, only when State reports it
    /// playable.
    /// </summary>
    public void PlayLevel() {
        if (this.state.isLevelPlayable(this.centerPosition)) this.playButtonScript.PlayLevel();
    }
}
