/*
 * Drives one laser cannon that builds a beam chain across mirrors toward a receiver.
 * ConnectToMirror adds the next mirror to mirrorReferences, ShootBeam raycasts that leg and
 * classifies what it hits, and Update animates the leg's end vertex before acting on the result:
 * connecting the mirror, exploding the receiver and going on, or exploding the beam and asking
 * Game to undo. Validate redraws the whole chain whenever isDirty is set and draws any part behind
 * an obstruction on a second, pulsing line renderer. In editor mode the selected laser can also be
 * aimed at a mirror or moved to another tile.
 */
using System;
using UnityScript.Lang;

[Serializable()]
public class Laser : UnityEngine.MonoBehaviour
{
    public int id;

    public int tileX;

    public int tileZ;

    public int level;

    public UnityEngine.Material[] lineRendererMaterials;

    public UnityEngine.Material[] meshRendererMaterials;

    public UnityEngine.Transform laserCannon;

    public UnityEngine.Transform foot;

    public UnityEngine.Transform selector;

    public UnityEngine.GameObject lineRendererPrefab;

    public UnityEngine.GameObject beamExplodePrefab;

    public bool isDirty;

    /// <summary>
    /// Index of the last used slot in mirrorReferences; 0 means no mirror is connected and the beam
    /// starts at the cannon.
    /// </summary>
    public int currentMirrorReferenceID;

    private Game g;

    private GameInput gI;

    private State state;

    private UnityEngine.LineRenderer lineRenderer;

    private UnityEngine.LineRenderer lineRendererBlocked;

    /// <summary>
    /// Result of the most recent raycast, read again in Update when the beam animation ends.
    /// </summary>
    private UnityEngine.RaycastHit hit;

    /// <summary>
    /// Start and end of the leg being animated; Update moves the last line vertex from source
    /// toward destination.
    /// </summary>
    private UnityEngine.Vector3 source;

    private UnityEngine.Vector3 destination;

    private Mirror[] mirrorReferences;

    /// <summary>
    /// Grows by one for each token read by SetMirrorReferenceString.
    /// </summary>
    private int restoredMirrorReferenceID;

    /// <summary>
    /// Slot of the first mirror the beam can no longer reach; any value above
    /// currentMirrorReferenceID means the chain is clear, and Update pulses the blocked line only
    /// otherwise.
    /// </summary>
    public int firstBlockedMirrorReferenceID;

    /// <summary>
    /// One of the type codes below, set by ShootBeam and acted on when the animation ends.
    /// </summary>
    private int hitType;

    [NonSerialized()]
    public static int maxVertexCount = 25;

    [NonSerialized()]
    private static int typeMirror = 1;

    [NonSerialized()]
    private static int typeReceiver = 2;

    [NonSerialized()]
    private static int typeWrongReceiver = 3;

    /// <summary>
    /// Left at the int default of 0, so it differs from the other codes 1 to 6.
    /// </summary>
    [NonSerialized()]
    private static int typeObstacle;

    [NonSerialized()]
    private static int typeNothing = 4;

    [NonSerialized()]
    private static int typeCrossMirror = 5;

    [NonSerialized()]
    private static int typeCrossMirrorContinued = 6;

    /// <summary>
    /// Raycast range in world units for each leg.
    /// </summary>
    [NonSerialized()]
    private static float maxLaserLength = 30f;

    /// <summary>
    /// Vertices in the main line; it grows by one per new leg and shrinks on undo or a failed shot.
    /// </summary>
    private int vertexCount;

    private int dirtyFrame;

    /// <summary>
    /// Non-zero only for a cross-connect leg: it gives that leg's direction instead of a target
    /// mirror, and Update clears it on any frame without beam animation.
    /// </summary>
    private UnityEngine.Vector3 crossConnectOuterVector;

    /// <summary>
    /// Progress of the animated leg, from 0 to 1.
    /// </summary>
    private float animatedSegmentPos;

    public bool isBeamAnimated;

    /// <summary>
    /// True while the foot and cannon turn toward the first mirror.
    /// </summary>
    private bool isAnimated;

    private UnityEngine.Quaternion footTowardsAnimationRotation;

    private UnityEngine.Quaternion cannonTowardsAnimationRotation;

    private UnityEngine.Quaternion footFromAnimationRotation;

    private UnityEngine.Quaternion cannonFromAnimationRotation;

    private float animationStartTime;

    public Laser()
    {
        this.crossConnectOuterVector = UnityEngine.Vector3.zero;
    }

    public virtual void Awake()
    {
        this.g = (Game)(UnityEngine.GameObject.Find("/Game").GetComponent(typeof(Game)));
        this.gI = (GameInput)(UnityEngine.GameObject.Find("/GameInput").GetComponent(typeof(GameInput)));
        this.lineRenderer = (UnityEngine.LineRenderer)transform.GetComponent(typeof(UnityEngine.LineRenderer));
        this.foot = transform.parent.transform;
        this.laserCannon = transform;
        this.selector = this.g.SetupSelector(this.foot.gameObject, this.foot.gameObject.tag);
        OffboardHandler offb = (OffboardHandler)this.foot.gameObject.AddComponent(typeof(OffboardHandler));
        offb.selector = this.selector;
        // Two line renderers are spawned under the foot, one for the beam and one for the blocked
        // remainder; the first replaces the LineRenderer fetched above.
        UnityEngine.GameObject lineRendererGo = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.lineRendererPrefab));
        lineRendererGo.transform.parent = this.foot;
        this.lineRenderer = (UnityEngine.LineRenderer)lineRendererGo.GetComponent(typeof(UnityEngine.LineRenderer));
        UnityEngine.GameObject lineRendererBlockedGo = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.lineRendererPrefab));
        lineRendererBlockedGo.transform.parent = this.foot;
        this.lineRendererBlocked = (UnityEngine.LineRenderer)lineRendererBlockedGo.GetComponent(typeof(UnityEngine.LineRenderer));
        this.lineRenderer.material = this.lineRendererMaterials[this.g.laserIndex];
        // The blocked line always uses material 4, whatever laserIndex is.
        this.lineRendererBlocked.material = this.lineRendererMaterials[4];
        this.foot.renderer.material = this.meshRendererMaterials[this.g.laserIndex];
        this.laserCannon.renderer.material = this.meshRendererMaterials[this.g.laserIndex];
        // Slot 0 is never filled, since index 0 stands for the cannon, so mirrors occupy slots 1
        // to 29.
        this.mirrorReferences = new Mirror[30];
        this.currentMirrorReferenceID = 0;
        this.restoredMirrorReferenceID = 0;
        // firstBlocked 1 above current 0 marks nothing blocked, and a single vertex at the cannon
        // is the empty beam.
        this.firstBlockedMirrorReferenceID = 1;
        this.vertexCount = 1;
    }

    public virtual void Start()
    {
        this.state = (State)(UnityEngine.GameObject.Find("/State(Clone)").GetComponent(typeof(State)));
        this.lineRenderer.SetVertexCount(this.vertexCount);
        this.lineRenderer.SetPosition(0, transform.position);
    }

    public virtual void Update()
    {
        // Editor input counts only when the selection is this laser's foot, its parent, and the
        // pointer hit something.
        if (this.gI.selected != null && this.gI.hitTransform != null && this.gI.selected == this.transform.parent.transform)
        {
            if (this.g.editorMode && this.gI.hitTransform.tag == "Mirror")
            {
                UnityEngine.Vector3 mirrorAimPoint;
                if (this.gI.hitTransform.tag == "Mirror")
                {
                    mirrorAimPoint = ((Mirror)this.gI.hitTransform.GetComponentInChildren(typeof(Mirror))).transform.position + ((Mirror)this.gI.hitTransform.GetComponentInChildren(typeof(Mirror))).transform.forward * 0.25f;
                }
                else
                {
                    mirrorAimPoint = this.gI.hitTransform.position + this.gI.hitTransform.forward * 0.25f;
                }
                // The aim point 0.25 in front of the mirror is rounded to whole units, e.g. (2.4,
                // 0.6, -1.3) becomes (2, 1, -1).
                mirrorAimPoint = new UnityEngine.Vector3(UnityEngine.Mathf.Round(mirrorAimPoint.x), UnityEngine.Mathf.Round(mirrorAimPoint.y), UnityEngine.Mathf.Round(mirrorAimPoint.z));
                // The foot keeps its own height so it only turns about y, while the cannon pitches
                // toward the exact point.
                this.transform.parent.transform.LookAt(new UnityEngine.Vector3(mirrorAimPoint.x, this.transform.parent.transform.position.y, mirrorAimPoint.z));
                this.transform.LookAt(mirrorAimPoint);
                this.isDirty = true;
                this.state.PlaySound(0);
            }
            else if (this.g.editorMode && this.gI.hitTransform.tag == "FieldTile")
            {
                // The move goes through only if the target tile is free at this laser's level; the
                // old tile is freed first and the new one claimed after tileX and tileZ change.
                // Only x and z are copied to foot and selector, so their heights stay.
                if (this.g.tileInstances[this.gI.hitTileX, this.gI.hitTileZ].IsEmpty(this.level))
                {
                    this.g.tileInstances[this.tileX, this.tileZ].SetEmpty(this.level);
                    UnityEngine.Vector3 footPosition = this.transform.parent.transform.position;
                    footPosition.x = this.g.tileInstances[this.gI.hitTileX, this.gI.hitTileZ].position.x;
                    this.transform.parent.transform.position = footPosition;
                    footPosition = this.transform.parent.transform.position;
                    footPosition.z = this.g.tileInstances[this.gI.hitTileX, this.gI.hitTileZ].position.z;
                    this.transform.parent.transform.position = footPosition;
                    UnityEngine.Vector3 selectorPosition = this.selector.position;
                    selectorPosition.x = this.g.tileInstances[this.gI.hitTileX, this.gI.hitTileZ].position.x;
                    this.selector.position = selectorPosition;
                    selectorPosition = this.selector.position;
                    selectorPosition.z = this.g.tileInstances[this.gI.hitTileX, this.gI.hitTileZ].position.z;
                    this.selector.position = selectorPosition;
                    this.tileX = this.gI.hitTileX;
                    this.tileZ = this.gI.hitTileZ;
                    this.isDirty = true;
                    this.g.tileInstances[this.tileX, this.tileZ].Set(this.level, this.foot.gameObject);
                    this.state.PlaySound(0);
                }
                else
                {
                    this.state.PlaySound(1);
                }
            }
            else if (this.gI.hitTransform.tag != "Laser")
            {
                // Any other hit not tagged Laser, including a mirror or tile outside editor mode,
                // plays sound 1 instead of 0.
                this.state.PlaySound(1);
            }
        }
        if (this.isBeamAnimated)
        {
            // Progress rises by 3 per second, so every leg takes about a third of a second to
            // draw, whatever its length.
            this.animatedSegmentPos = UnityEngine.Mathf.MoveTowards(this.animatedSegmentPos, 1f, 3f * UnityEngine.Time.deltaTime);
            UnityEngine.Vector3 curEnd = this.source + (this.destination - this.source) * this.animatedSegmentPos;
            this.lineRenderer.SetPosition(this.vertexCount - 1, curEnd);
            // Only at exactly 1 is the hit result stored by ShootBeam applied, once, before the
            // flag is cleared.
            if (this.animatedSegmentPos == 1f)
            {
                this.animatedSegmentPos = 0;
                this.isBeamAnimated = false;
                if (this.hitType == typeReceiver)
                {
                    ((Receiver)this.hit.collider.GetComponent(typeof(Receiver))).Explode(this.destination - this.source, this.id);
                    // The beam goes on from the receiver's centre in the same direction, since the
                    // slots are unchanged; no vertex is added, so the end vertex restarts there
                    // and keeps moving.
                    this.source = this.hit.collider.transform.position;
                    this.ShootBeam(false);
                }
                else if (this.hitType == typeCrossMirror)
                {
                    // A cross leg stores the mirror it actually hit in the slot that
                    // ConnectToMirrorOuterCross reserved.
                    this.mirrorReferences[this.currentMirrorReferenceID] = (Mirror)this.hit.transform.GetComponentInChildren(typeof(Mirror));
                    this.mirrorReferences[this.currentMirrorReferenceID].SetConnected(this.id);
                }
                else if (this.hitType == typeCrossMirrorContinued)
                {
                    this.mirrorReferences[this.currentMirrorReferenceID] = (Mirror)this.hit.transform.GetComponentInChildren(typeof(Mirror));
                    this.mirrorReferences[this.currentMirrorReferenceID].SetConnectedContinued(this.id);
                    // The hit mirror is given the direction reflected off it, computed by
                    // GetCrossConnectVector.
                    this.mirrorReferences[this.currentMirrorReferenceID].CrossConnectToMirror(this.GetCrossConnectVector(), this.id);
                }
                else if (this.hitType == typeMirror)
                {
                    // For a normal leg the slot was already filled by ConnectToMirror.
                    this.mirrorReferences[this.currentMirrorReferenceID].SetConnected(this.id);
                }
                else if (this.hitType == typeWrongReceiver || this.hitType == typeObstacle || this.hitType == typeNothing)
                {
                    // A failed leg bursts from source to where the end vertex stopped, ExplodeBeam
                    // drops that vertex, and Game.PerformUndo(0) is called.
                    this.ExplodeBeam(this.source, curEnd);
                    this.g.PerformUndo(0);
                }
            }
        }
        else
        {
            this.crossConnectOuterVector = UnityEngine.Vector3.zero;
        }
        if (this.firstBlockedMirrorReferenceID <= this.currentMirrorReferenceID)
        {
            UnityEngine.Color blockedColor = this.lineRendererBlocked.material.color;
            // Alpha swings between 0.1 and 0.7, one second each way.
            blockedColor.a = UnityEngine.Mathf.Lerp(0.1f, 0.7f, UnityEngine.Mathf.PingPong(UnityEngine.Time.time, 1));
            this.lineRendererBlocked.material.color = blockedColor;
        }
        if (this.isDirty)
        {
            // Validate runs at most once per frame however many changes set the flag.
            this.isDirty = false;
            this.Validate();
        }
        if (this.isAnimated)
        {
            // t is twice the elapsed time and Slerp clamps it, so the turn ends after half a
            // second.
            this.foot.rotation = UnityEngine.Quaternion.Slerp(this.footFromAnimationRotation, this.footTowardsAnimationRotation, (UnityEngine.Time.time - this.animationStartTime) * 2);
            this.laserCannon.rotation = UnityEngine.Quaternion.Slerp(this.cannonFromAnimationRotation, this.cannonTowardsAnimationRotation, (UnityEngine.Time.time - this.animationStartTime) * 2);
            // The foot and the cannon must both be within 0.01 degrees before the pose is
            // snapped and the first shot is fired.
            if (UnityEngine.Quaternion.Angle(this.foot.rotation, this.footTowardsAnimationRotation) < 0.01f)
            {
                if (UnityEngine.Quaternion.Angle(this.laserCannon.rotation, this.cannonTowardsAnimationRotation) < 0.01f)
                {
                    this.foot.rotation = this.footTowardsAnimationRotation;
                    this.laserCannon.rotation = this.cannonTowardsAnimationRotation;
                    this.isAnimated = false;
                    // The chain is marked clear before the first leg fires.
                    this.firstBlockedMirrorReferenceID = this.currentMirrorReferenceID + 1;
                    this.ShootBeam(true);
                }
            }
        }
    }

    /// <summary>
    /// True when no mirror is connected yet, or when the given mirror is the last in the chain and
    /// the chain is not blocked; &amp;&amp; binds tighter than ||, so the block test applies only
    /// to the second case.
    /// </summary>
    public virtual bool CanConnect(int mirrorID)
    {
        bool canConnect = false;
        if (this.currentMirrorReferenceID == 0 || this.mirrorReferences[this.currentMirrorReferenceID] == (Mirror)this.g.mirrorInstances[mirrorID].GetComponentInChildren(typeof(Mirror)) && this.firstBlockedMirrorReferenceID > this.currentMirrorReferenceID)
        {
            canConnect = true;
        }
        return canConnect;
    }

    /// <summary>
    /// Starts a leg with no target mirror: rightVector sets the direction, and -1 tells
    /// ConnectToMirror to leave the new slot empty until the leg hits something.
    /// </summary>
    public virtual void ConnectToMirrorOuterCross(UnityEngine.Vector3 rightVector)
    {
        this.crossConnectOuterVector = rightVector;
        this.ConnectToMirror(-1);
    }

    public virtual void ConnectToMirror(int mirrorID)
    {
        // A real mirror ID cancels any pending cross direction.
        if (mirrorID != -1)
        {
            this.crossConnectOuterVector = UnityEngine.Vector3.zero;
        }
        // The first mirror needs the cannon turned first, so its shot is fired from Update when
        // the turn ends; later mirrors shoot at once from the current mirror's aim point.
        if (this.currentMirrorReferenceID == 0)
        {
            this.source = transform.position;
            this.currentMirrorReferenceID++;
            this.mirrorReferences[this.currentMirrorReferenceID] = (Mirror)this.g.mirrorInstances[mirrorID].GetComponentInChildren(typeof(Mirror));
            this.AimAtFirstMirror(this.mirrorReferences[this.currentMirrorReferenceID].GetMirrorPlaneAimPoint());
        }
        else
        {
            this.source = this.mirrorReferences[this.currentMirrorReferenceID].GetMirrorPlaneAimPoint();
            this.currentMirrorReferenceID++;
            if (mirrorID != -1)
            {
                this.mirrorReferences[this.currentMirrorReferenceID] = (Mirror)this.g.mirrorInstances[mirrorID].GetComponentInChildren(typeof(Mirror));
            }
            // A new leg moves the blocked marker past the end.
            this.firstBlockedMirrorReferenceID = this.currentMirrorReferenceID + 1;
            this.ShootBeam(true);
        }
    }

    /// <summary>
    /// LookAt is used only to work out the target rotations; the old ones are put back so Update
    /// can slerp from them, starting now.
    /// </summary>
    public virtual void AimAtFirstMirror(UnityEngine.Vector3 aimPoint)
    {
        this.footFromAnimationRotation = this.foot.rotation;
        this.cannonFromAnimationRotation = this.laserCannon.rotation;
        this.foot.LookAt(new UnityEngine.Vector3(aimPoint.x, this.foot.position.y, aimPoint.z));
        this.laserCannon.LookAt(aimPoint);
        this.footTowardsAnimationRotation = this.foot.rotation;
        this.cannonTowardsAnimationRotation = this.laserCannon.rotation;
        this.foot.rotation = this.footFromAnimationRotation;
        this.laserCannon.rotation = this.cannonFromAnimationRotation;
        this.animationStartTime = UnityEngine.Time.time;
        this.isAnimated = true;
    }

    /// <summary>
    /// Turns at once, with no animation and no shot.
    /// </summary>
    public virtual void LookTo(UnityEngine.Vector3 aimPoint)
    {
        this.foot.LookAt(new UnityEngine.Vector3(aimPoint.x, this.foot.position.y, aimPoint.z));
        this.laserCannon.LookAt(aimPoint);
    }

    /// <summary>
    /// Casts the leg for the current slot and records hitType and destination for Update; it
    /// connects nothing itself. In normal mode a leg that hits an obstacle or another laser's
    /// receiver releases its mirror through CancelConnect and rolls the slot back right away.
    /// </summary>
    public virtual void ShootBeam(bool withSound)
    {
        // The leg starts at the previous mirror's aim point, or at the cannon for slot 1.
        UnityEngine.Vector3 castSource = this.currentMirrorReferenceID == 1 ? transform.position : this.mirrorReferences[this.currentMirrorReferenceID - 1].GetMirrorPlaneAimPoint();
        UnityEngine.Vector3 castDestination;
        if (this.crossConnectOuterVector != UnityEngine.Vector3.zero)
        {
            // A cross leg has no target, so it aims 25 units along the given direction.
            castDestination = castSource + this.crossConnectOuterVector.normalized * 25;
        }
        else
        {
            castDestination = this.mirrorReferences[this.currentMirrorReferenceID].GetMirrorPlaneAimPoint();
        }
        // A vertex is added only for a new leg: after the first connect currentMirrorReferenceID
        // is 1 and vertexCount 1, so vertex 1 is made at the cannon and the count becomes 2; a
        // pass through a receiver keeps the count.
        if (this.vertexCount == this.currentMirrorReferenceID)
        {
            this.vertexCount++;
            this.lineRenderer.SetVertexCount(this.vertexCount);
            this.lineRenderer.SetPosition(this.vertexCount - 1, castSource);
        }
        // The cast starts at source but takes its direction from castSource to castDestination, so
        // source must already sit on that segment.
        UnityEngine.Physics.Raycast(this.source, castDestination - castSource, out this.hit, maxLaserLength, 1 << GameInput.laserableLayer | 1 << GameInput.tileLayer);
        if (this.hit.collider != null)
        {
            // A mirror plane counts only if it is the intended mirror, or any mirror during a
            // cross leg; other planes fall to the obstacle case.
            if (this.hit.collider.tag == "MirrorPlane" && (this.crossConnectOuterVector != UnityEngine.Vector3.zero || (Mirror)this.hit.collider.GetComponent(typeof(Mirror)) == this.mirrorReferences[this.currentMirrorReferenceID]))
            {
                Mirror hitMirror = (Mirror)this.hit.collider.GetComponent(typeof(Mirror));
                if (this.crossConnectOuterVector != UnityEngine.Vector3.zero)
                {
                    // During a cross leg a mirror whose laserIDs[0] is -1 takes a plain cross
                    // connection, one where hitMirror.CanConnect(laserIDs[0]) is true or that is
                    // already connected to this laser blocks, and any other lets the beam continue
                    // through it.
                    if (hitMirror.laserIDs[0] == -1)
                    {
                        this.hitType = typeCrossMirror;
                        this.destination = hitMirror.GetMirrorPlaneAimPoint();
                    }
                    else if (hitMirror.CanConnect(hitMirror.laserIDs[0]))
                    {
                        this.hitType = typeObstacle;
                        this.destination = this.hit.point;
                    }
                    else if (hitMirror.IsConnectedToLaser(this.id))
                    {
                        this.hitType = typeObstacle;
                        this.destination = this.hit.point;
                    }
                    else
                    {
                        this.hitType = typeCrossMirrorContinued;
                        this.destination = hitMirror.GetMirrorPlaneAimPoint();
                    }
                }
                else
                {
                    this.hitType = typeMirror;
                    this.destination = hitMirror.GetMirrorPlaneAimPoint();
                }
            }
            else if (this.hit.collider.tag == "Receiver")
            {
                // Only a receiver whose laserID equals this laser's id counts as reached.
                if (((Receiver)this.hit.collider.GetComponent(typeof(Receiver))).laserID == this.id)
                {
                    this.hitType = typeReceiver;
                }
                else
                {
                    this.hitType = typeWrongReceiver;
                    if (this.crossConnectOuterVector == UnityEngine.Vector3.zero)
                    {
                        // The slot is rolled back so currentMirrorReferenceID again ends at the
                        // last mirror that was reached.
                        this.mirrorReferences[this.currentMirrorReferenceID].CancelConnect();
                        this.mirrorReferences[this.currentMirrorReferenceID] = null;
                        this.currentMirrorReferenceID--;
                    }
                }
                this.destination = this.hit.point;
            }
            else
            {
                this.hitType = typeObstacle;
                if (this.crossConnectOuterVector == UnityEngine.Vector3.zero)
                {
                    this.mirrorReferences[this.currentMirrorReferenceID].CancelConnect();
                    this.mirrorReferences[this.currentMirrorReferenceID] = null;
                    this.currentMirrorReferenceID--;
                }
                this.destination = this.hit.point;
            }
        }
        else
        {
            // A miss within range counts as reaching the target mirror in normal mode but as a
            // dead end in cross mode.
            if (this.crossConnectOuterVector == UnityEngine.Vector3.zero)
            {
                this.destination = castDestination;
                this.hitType = typeMirror;
            }
            else
            {
                this.hitType = typeNothing;
                this.destination = castDestination;
            }
        }
        if (withSound)
        {
            this.state.PlaySound(0);
        }
        this.isBeamAnimated = true;
    }

    /// <summary>
    /// Spawns a burst along a failed leg and drops the animated end vertex. It sits at the leg's
    /// midpoint with x scale length/4: a leg from (0,0,0) to (8,0,0) gives centre (4,0,0) and scale
    /// 2. materialIndex takes this laser's id.
    /// </summary>
    public virtual void ExplodeBeam(UnityEngine.Vector3 from, UnityEngine.Vector3 to)
    {
        float beamLength = (to - from).magnitude;
        UnityEngine.Vector3 beamCenter = UnityEngine.Vector3.Lerp(from, to, 0.5f);
        UnityEngine.GameObject beamExplode = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.beamExplodePrefab, beamCenter, UnityEngine.Quaternion.identity));
        ((ReceiverExplode)beamExplode.GetComponent(typeof(ReceiverExplode))).materialIndex = this.id;
        float beamExplodeScale = beamLength / 4;
        UnityEngine.Vector3 explodeScale = beamExplode.transform.localScale;
        explodeScale.x = beamExplodeScale;
        beamExplode.transform.localScale = explodeScale;
        this.vertexCount--;
        this.lineRenderer.SetVertexCount(this.vertexCount);
        this.state.PlaySound(6);
    }

    /// <summary>
    /// Rebuilds both lines from scratch by recasting every leg in order. The main line follows legs
    /// while each first hit is the intended mirror plane; at the first failing leg i it ends at the
    /// hit point, firstBlocked becomes i, and the blocked line runs from that point through mirrors
    /// i to the last. With three mirrors blocked at leg 2, the main line is cannon, mirror 1, hit
    /// point and the blocked line is hit point, mirror 2, mirror 3.
    /// </summary>
    public virtual void Validate()
    {
        bool hasCollision = false;
        this.lineRenderer.SetVertexCount(1);
        this.lineRenderer.SetPosition(0, transform.position);
        for (int i = 1; i <= this.currentMirrorReferenceID; i++)
        {
            UnityEngine.Vector3 castSource = i == 1 ? transform.position : this.mirrorReferences[i - 1].GetMirrorPlaneAimPoint();
            UnityEngine.Vector3 castDestination = this.mirrorReferences[i].GetMirrorPlaneAimPoint();
            if (UnityEngine.Physics.Raycast(castSource, castDestination - castSource, out this.hit, maxLaserLength, 1 << GameInput.laserableLayer | 1 << GameInput.tileLayer) && this.hit.collider.tag == "MirrorPlane" && ((Mirror)this.hit.collider.GetComponent(typeof(Mirror))) == this.mirrorReferences[i])
            {
                this.lineRenderer.SetVertexCount(i + 1);
                this.lineRenderer.SetPosition(i, castDestination);
                if (i == this.currentMirrorReferenceID)
                {
                    this.firstBlockedMirrorReferenceID = this.currentMirrorReferenceID + 1;
                }
            }
            else
            {
                hasCollision = true;
                this.firstBlockedMirrorReferenceID = i;
                this.lineRenderer.SetVertexCount(i + 1);
                this.lineRenderer.SetPosition(i, this.hit.point);
                this.lineRendererBlocked.SetVertexCount(1);
                this.lineRendererBlocked.SetPosition(0, this.hit.point);
                for (int j = 1; j <= this.currentMirrorReferenceID - i + 1; j++)
                {
                    castDestination = this.mirrorReferences[j - 1 + i].GetMirrorPlaneAimPoint();
                    this.lineRendererBlocked.SetVertexCount(j + 1);
                    this.lineRendererBlocked.SetPosition(j, castDestination);
                }
                // Pushes i past the end so the loop stops at the first block.
                i = this.currentMirrorReferenceID + 1;
            }
        }
        if (!hasCollision)
        {
            // With no block the blocked line is emptied.
            this.lineRendererBlocked.SetVertexCount(0);
        }
    }

    /// <summary>
    /// Removes the last link: disconnects and clears the last slot, drops a vertex, and sets
    /// isDirty so the next Update redraws through Validate.
    /// </summary>
    public virtual void UndoLastShot(bool wasCrossConnected)
    {
        // While a cross leg's direction is still set, its reserved slot is stepped over first, so
        // the mirror disconnected is the one before it.
        if (wasCrossConnected && this.crossConnectOuterVector != UnityEngine.Vector3.zero)
        {
            this.currentMirrorReferenceID--;
            this.crossConnectOuterVector = UnityEngine.Vector3.zero;
        }
        this.mirrorReferences[this.currentMirrorReferenceID].SetDisconnected(wasCrossConnected);
        this.mirrorReferences[this.currentMirrorReferenceID] = null;
        this.currentMirrorReferenceID--;
        this.vertexCount--;
        this.lineRenderer.SetVertexCount(this.vertexCount);
        this.isDirty = true;
    }

    /// <summary>
    /// Slot 0 maps to the cannon position.
    /// </summary>
    private UnityEngine.Vector3 GetMirrorReferenceAimPoint(int mirrorRefID)
    {
        return mirrorRefID != 0 ? this.mirrorReferences[mirrorRefID].GetMirrorPlaneAimPoint() : transform.position;
    }

    public virtual UnityEngine.Vector3 GetPreviousMirrorReferenceAimPoint()
    {
        return this.GetMirrorReferenceAimPoint(this.currentMirrorReferenceID - 1);
    }

    /// <summary>
    /// Joins the ids in slots 1 to current, each followed by a dot: ids 3 and 7 give "3.7.", and an
    /// empty chain adds no tokens.
    /// </summary>
    public virtual string GetMirrorReferenceString()
    {
        string referenceString = string.Empty;
        for (int i = 1; i <= this.currentMirrorReferenceID; i++)
        {
            referenceString = referenceString + this.mirrorReferences[i].id + ".";
        }
        return referenceString;
    }

    /// <summary>
    /// Reverses GetMirrorReferenceString: each dot-ended token is parsed as a mirror instance index
    /// and stored from slot 1 up, so "3.7." fills slots 1 and 2 and adds 2 to
    /// restoredMirrorReferenceID. Text after the last dot is ignored, and currentMirrorReferenceID
    /// is left unchanged.
    /// </summary>
    public virtual void SetMirrorReferenceString(string referenceString)
    {
        for (int i = 1, start = 0, index = referenceString.IndexOf(".", 0); index != -1; this.restoredMirrorReferenceID++, start = index + 1, index = referenceString.IndexOf(".", start), i++)
        {
            this.mirrorReferences[i] = (Mirror)this.g.mirrorInstances[UnityBuiltins.parseInt(referenceString.Substring(start, index - start))].GetComponentInChildren(typeof(Mirror));
        }
    }

    /// <summary>
    /// Reflects the incoming leg, from the previous aim point to the current mirror, off that
    /// mirror's plane; incoming (1,0,0) on a plane facing (-0.71,0,-0.71) gives (0,0,-1).
    /// </summary>
    private UnityEngine.Vector3 GetCrossConnectVector()
    {
        UnityEngine.Vector3 startPoint = this.GetPreviousMirrorReferenceAimPoint();
        UnityEngine.Vector3 midPoint = this.GetMirrorReferenceAimPoint(this.currentMirrorReferenceID);
        UnityEngine.Vector3 normal = this.mirrorReferences[this.currentMirrorReferenceID].mirrorPlaneGO.transform.forward;
        UnityEngine.Vector3 incVector = midPoint - startPoint;
        return UnityEngine.Vector3.Reflect(incVector, -normal);
    }
}
