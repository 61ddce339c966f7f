/*
 * Orbits and zooms the camera around the world object from touch input while State's gameMode is
 * "play". With steeringMethod 1, dragging the on-screen joystick turns and tilts and dragging the
 * zoom slider moves the camera forward or back; with any other value, a one-finger drag turns and
 * tilts and a two-finger pinch zooms. IsJoystickOrZoomClicked and StartMoveByFinger register a
 * finger on touch-down, and Update then follows that finger through GameInput each frame. All
 * turning and tilting goes through Move, while zoom is kept in step between the slider's y,
 * lastZoom and the camera's forward translation.
 */
using UnityEngine;


public class CameraMove : MonoBehaviour
{
    
    /// <summary>
    /// Set by IsJoystickOrZoomClicked and cleared in Update when that finger lifts; while set, the
    /// joystick drives Move every frame.
    /// </summary>
    public bool isJoystickTouched;
    
    public bool isZoomTouched;
    
    private Game g;
    
    private GameInput gI;
    
    private State state;
    
    private Transform world;
    
    private GUITexture joystick;
    
    private GUITexture zoom;
    
    private Ray ray;
    
    private RaycastHit hit;
    
    private bool isHit;
    
    private Vector3 lowPos;
    
    /// <summary>
    /// In joystick mode, the knob's offset from the centre; after release, the same value shrinks
    /// each frame as the camera glides.
    /// </summary>
    private Vector3 lastPositionDelta;
    
    private Vector3 startPos;
    
    /// <summary>
    /// Time of the last joystick-driven move; the glide after release lasts positionSmoothOutTime
    /// seconds from it.
    /// </summary>
    private float lastPositionTime;
    
    private int joystickFingerId;
    
    private int zoomFingerId;
    
    /// <summary>
    /// Slider travel in viewport units, 157 times guiRatioY over Screen.height; for example, height
    /// 1000 and ratio 1 give 0.157.
    /// </summary>
    private float zoomMaxMoveY;
    
    /// <summary>
    /// Current zoom as the slider fraction minus 0.5, in -0.5..0.5; Move lowers the orbit height
    /// and radius by 10 times it.
    /// </summary>
    private float lastZoom;
    
    /// <summary>
    /// Touch slot of the dragging finger, and of the first finger during a pinch.
    /// </summary>
    private int finger1;
    
    /// <summary>
    /// Second pinch finger; when finger1 lifts mid-pinch, it is copied into finger1 and dragging
    /// continues.
    /// </summary>
    private int finger2;
    
    private bool isMoving;
    
    private bool isFadingOutTurnAndTilt;
    
    private bool isFadingOutZoom;
    
    private bool isGesturing;
    
    /// <summary>
    /// Last per-frame turn and tilt from a finger drag, shrunk during the coast.
    /// </summary>
    private float lastX;
    
    private float lastY;
    
    private float fadeOutTaTStartTime;
    
    private float fadeOutZoomStartTime;
    
    /// <summary>
    /// Finger spacing at the previous pinch step; each step zooms by the change since then.
    /// </summary>
    private float lastGestureDistance;
    
    private float totalZoomFactor;
    
    private static float positionSmoothOutTime = 1.0f;
    
    /// <summary>
    /// Knob travel limits in viewport units; Move turns x into x*60 degrees and y into a lerp
    /// factor of |y|*1.2, so full deflection gives 1.8 degrees and 0.048 per frame.
    /// </summary>
    private static float joystickMaxMoveX = 0.03f;
    
    private static float joystickMaxMoveY = 0.04f;
    
    /// <summary>
    /// Touch-delta distance, times guiRatioY, that moves the zoom slider over its full travel; a
    /// pinch needs three times this.
    /// </summary>
    private static float zoomPlusMinusDistance = 157.0f;
    
    /// <summary>
    /// Top of the orbit, set in Awake to 25 above the origin; an upward-tilting move lerps toward
    /// it, lowered by 10*lastZoom.
    /// </summary>
    private static Vector3 highPos;
    
    public virtual void Awake()
    {
        gI = GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
        world = GameObject.Find("/World").transform;
        g = GameObject.Find("/Game").GetComponent("Game") as Game;
        joystick = GameObject.Find("/JoystickForeground").GetComponent("GUITexture") as GUITexture;
        zoom = GameObject.Find("/ZoomForeground").GetComponent("GUITexture") as GUITexture;
        highPos = new Vector3(0,25,0);
        // Captured before any Move, so Reset can return to it.
        startPos = transform.position;
    }
    
    public virtual void Start()
    {
        state = GameObject.Find("/State(Clone)").GetComponent("State") as State;
        // Sets the slider travel, then places the slider at half of it, which matches lastZoom 0.
        zoomMaxMoveY = zoomPlusMinusDistance / Screen.height * state.guiRatioY;
        float halfZoom = zoomMaxMoveY / 2.0f;
        Vector3 zoomPosition = zoom.transform.position;
        zoomPosition.y = halfZoom;
        zoom.transform.position = zoomPosition;
        // A zero delta skips both lerps and turns by 0, leaving only LookAt to aim the camera at
        // the world.
        this.Move(Vector3.zero);
    }
    
    public virtual void Update()
    {
        if (state.gameMode == "play")
        {
            float zoomChange;
            Vector3 joystickPosition;
            Vector3 zoomPosition;
            if (state.steeringMethod == 1)
            {
                // Releases are handled before moves, so a lifted finger stops driving the joystick
                // or slider in the same frame; the knob snaps back to the centre.
                if (isJoystickTouched && gI.isTouchUp[joystickFingerId])
                {
                    isJoystickTouched = false;
                    joystick.transform.position = new Vector3(0,0,0.9f);
                }
                if (isZoomTouched && gI.isTouchUp[zoomFingerId])
                {
                    isZoomTouched = false;
                }
                if (isJoystickTouched)
                {
                    if (gI.isTouchMoved[joystickFingerId])
                    {
                        lastPositionDelta = gI.touchPositionDelta[joystickFingerId];
                        joystickPosition = joystick.transform.position;
                        // The touch delta is scaled by 0.001 and clamped; for example, a delta of
                        // 50 in x would move the knob 0.05, but it stops at 0.03.
                        joystickPosition.x = Mathf.Clamp(joystickPosition.x + lastPositionDelta.x * 0.001f,-joystickMaxMoveX,joystickMaxMoveX);
                        joystickPosition.y = Mathf.Clamp(joystickPosition.y + lastPositionDelta.y * 0.001f,-joystickMaxMoveY,joystickMaxMoveY);
                        joystick.transform.position = joystickPosition;
                    }
                    // The knob's offset is applied every frame while held, even if the finger is
                    // still, so holding it off-centre keeps the camera turning.
                    lastPositionDelta = joystick.transform.position - Vector3.zero;
                    lastPositionTime = Time.time;
                    this.Move(lastPositionDelta);
                }
                else
                {
                    // For up to one second after the joystick is let go, the last offset shrinks
                    // by a factor of 1.1 each frame, so the camera glides to a stop.
                    if (lastPositionTime + positionSmoothOutTime > Time.time)
                    {
                        lastPositionDelta /= 1.1f;
                        this.Move(lastPositionDelta);
                    }
                }
                if (isZoomTouched && gI.isTouchMoved[zoomFingerId])
                {
                    zoomPosition = zoom.transform.position;
                    // The factor reduces to 1/Screen.height, so the slider moves by the touch
                    // delta over screen height and is kept within 0..zoomMaxMoveY.
                    zoomPosition.y = Mathf.Clamp(zoomPosition.y + gI.touchPositionDelta[zoomFingerId].y * (zoomMaxMoveY / (zoomPlusMinusDistance * state.guiRatioY)),0,zoomMaxMoveY);
                    zoom.transform.position = zoomPosition;
                    // Only the change in slider fraction since lastZoom is translated, at 10 units
                    // per full travel; moving from the middle to the top gives 0.5 and 5 units
                    // forward.
                    zoomChange = zoom.transform.position.y / zoomMaxMoveY - 0.5f - lastZoom;
                    transform.Translate(Vector3.forward * 10.0f * zoomChange);
                    lastZoom = zoom.transform.position.y / zoomMaxMoveY - 0.5f;
                }
            }
            else
            {
                if (isMoving)
                {
                    // Lifting the drag finger, or holding it still, starts a one-second coast
                    // instead of stopping at once.
                    if (gI.isTouchUp[finger1])
                    {
                        isMoving = false;
                        if (!isFadingOutTurnAndTilt)
                        {
                            this.StartFadeOutTurnAndTilt();
                        }
                    }
                    else
                    {
                        if (gI.isTouchMoved[finger1])
                        {
                            // Fresh movement cancels any coast, so the new delta is not divided
                            // down.
                            isFadingOutTurnAndTilt = false;
                            // A delta of 30 gives 0.1, that is 6 degrees of turn and a lerp factor
                            // of 0.12 in Move.
                            lastX = gI.touchPositionDelta[finger1].x / 3.0f * 0.01f;
                            lastY = gI.touchPositionDelta[finger1].y / 3.0f * 0.01f;
                            this.Move(new Vector3(lastX,lastY,0));
                        }
                        else
                        {
                            if (!isFadingOutTurnAndTilt)
                            {
                                this.StartFadeOutTurnAndTilt();
                            }
                        }
                    }
                }
                else
                {
                    if (isGesturing)
                    {
                        // Both fingers lifted ends the pinch; if only one lifts, the other becomes
                        // the drag finger, so the gesture turns back into a drag without a new
                        // touch.
                        if (gI.isTouchUp[finger1] && gI.isTouchUp[finger2])
                        {
                            isGesturing = false;
                        }
                        else
                        {
                            if (gI.isTouchUp[finger1])
                            {
                                isGesturing = false;
                                isMoving = true;
                                finger1 = finger2;
                            }
                            else
                            {
                                if (gI.isTouchUp[finger2])
                                {
                                    isGesturing = false;
                                    isMoving = true;
                                }
                                else
                                {
                                    if (gI.isTouchMoved[finger1] || gI.isTouchMoved[finger2])
                                    {
                                        float gestureDistanceChange = Vector2.Distance(gI.touchPosition[finger1],gI.touchPosition[finger2]) - lastGestureDistance;
                                        zoomPosition = zoom.transform.position;
                                        // Same conversion as the slider but divided by 3 more, so
                                        // spreading the fingers by 3*157*guiRatioY covers the full
                                        // zoom range.
                                        zoomPosition.y = Mathf.Clamp(zoomPosition.y + gestureDistanceChange * (zoomMaxMoveY / (zoomPlusMinusDistance * 3 * state.guiRatioY)),0,zoomMaxMoveY);
                                        zoom.transform.position = zoomPosition;
                                        zoomChange = zoom.transform.position.y / zoomMaxMoveY - 0.5f - lastZoom;
                                        transform.Translate(Vector3.forward * 10.0f * zoomChange);
                                        lastZoom = zoom.transform.position.y / zoomMaxMoveY - 0.5f;
                                        // Stored after zooming, so the next step measures only the
                                        // new spread.
                                        lastGestureDistance = Vector2.Distance(gI.touchPosition[finger1],gI.touchPosition[finger2]);
                                    }
                                }
                            }
                        }
                    }
                }
                // The coast runs for one second from StartFadeOutTurnAndTilt, dividing the turn
                // and tilt by 1.1 every frame.
                if (isFadingOutTurnAndTilt)
                {
                    if (Time.time < fadeOutTaTStartTime + 1.0f)
                    {
                        lastX /= 1.1f;
                        lastY /= 1.1f;
                        this.Move(new Vector3(lastX,lastY,0));
                    }
                    else
                    {
                        isFadingOutTurnAndTilt = false;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Only in joystick mode: the joystick is tested before the slider, so a touch on both goes to
    /// the joystick, and the touch slot is recorded for Update. Returns false in finger mode or on
    /// a miss.
    /// </summary>
    public virtual bool IsJoystickOrZoomClicked(Vector2 touchPosition, int finger)
    {
        bool isClicked;
        if (state.steeringMethod == 1)
        {
            if (joystick.HitTest(touchPosition))
            {
                isJoystickTouched = true;
                joystickFingerId = finger;
                isClicked = true;
            }
            else
            {
                if (zoom.HitTest(touchPosition))
                {
                    isZoomTouched = true;
                    zoomFingerId = finger;
                    isClicked = true;
                }
                else
                {
                    isClicked = false;
                }
            }
        }
        else
        {
            isClicked = false;
        }
        return isClicked;
    }
    
    /// <summary>
    /// A new finger while finger1 is still dragging starts a pinch and a coast of the drag, storing
    /// the starting spread so the first pinch step does not jump. Otherwise f becomes the drag
    /// finger, but only when the stored finger1 is not reported lifted this frame.
    /// </summary>
    public virtual void StartMoveByFinger(int f)
    {
        if (isMoving && !isGesturing && !gI.isTouchUp[finger1])
        {
            finger2 = f;
            isGesturing = true;
            isMoving = false;
            this.StartFadeOutTurnAndTilt();
            lastGestureDistance = Vector2.Distance(gI.touchPosition[finger1],gI.touchPosition[finger2]);
        }
        else
        {
            if (!gI.isTouchUp[finger1])
            {
                finger1 = f;
                isMoving = true;
            }
        }
    }
    
    private void StartFadeOutTurnAndTilt()
    {
        isFadingOutTurnAndTilt = true;
        fadeOutTaTStartTime = Time.time;
    }
    
    /// <summary>
    /// A negative y lerps toward the top of the orbit; a positive y lerps toward the vector from
    /// the world to the camera's x,z at height 1, rescaled to length 25 - 10*lastZoom (20 at
    /// lastZoom 0.5). The lerp factor is |y|*1.2. Then x turns the camera about the vertical axis
    /// through the origin by x*60 degrees, and LookAt keeps it aimed at the world.
    /// </summary>
    private void Move(Vector3 positionDelta)
    {
        if (positionDelta.y < 0.0f)
        {
            Vector3 highTarget = new Vector3(highPos.x,highPos.y - 10 * lastZoom,highPos.z);
            transform.position = Vector3.Lerp(transform.position,highTarget,Mathf.Abs(positionDelta.y) * 1.2f);
        }
        else
        {
            if (positionDelta.y > 0.0f)
            {
                lowPos = new Vector3(transform.position.x,1,transform.position.z) - world.position;
                lowPos = (25.0f - 10 * lastZoom) / lowPos.magnitude * lowPos;
                transform.position = Vector3.Lerp(transform.position,lowPos,Mathf.Abs(positionDelta.y) * 1.2f);
            }
        }
        transform.RotateAround(Vector3.zero,Vector3.up,positionDelta.x * 60);
        transform.LookAt(world.position,transform.up);
    }
    
    /// <summary>
    /// Restores the start position, identity rotation and a centred slider with lastZoom 0, so
    /// later zoom steps measure from the centre; Move(zero) then re-aims the camera at the world.
    /// </summary>
    public virtual void Reset()
    {
        transform.position = startPos;
        lastZoom = 0;
        Vector3 zoomPosition = zoom.transform.position;
        zoomPosition.y = zoomMaxMoveY / 2.0f;
        zoom.transform.position = zoomPosition;
        totalZoomFactor = 0.5f;
        transform.rotation = Quaternion.identity;
        this.Move(Vector3.zero);
    }
}
