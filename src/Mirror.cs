/*
 * Controls one placeable mirror: its tile and height on the board, its two-part aim, and the calls
 * that join it into laser paths. The foot turns about the vertical and the ankle tilts toward the
 * target. LookAtTarget stores start and end rotations, and Update slerps to them over half a
 * second. When the slerp ends, Update runs the connect step matching the stored animation type.
 * Joining a lit mirror turns that mirror to the bisector of its beams, and IsTurnTooFar refuses
 * wider turns than the maxAngle its foot tag allows. Joined lasers are pushed onto laserIDs, each
 * push recording an undo entry.
 */
using System;

[Serializable]
public class Mirror : UnityEngine.MonoBehaviour {
    public int id;
    public int tileX;
    public int tileZ;
    public int level;
    public UnityEngine.GameObject mirrorPlaneGO;
    public UnityEngine.GameObject anglePrefab;
    public UnityEngine.Transform selector;
    public UnityEngine.Transform foot;
    /// <summary>
    /// Lasers this mirror carries, filled from index 0 and removed from the top; -1 marks a free
    /// slot and laserCount is the number in use.
    /// </summary>
    public int[] laserIDs = new int[5];
    public bool isOffboard;
    /// <summary>
    /// Cross-connected laser or -1; while set, IsTurnTooFar starts no turn and only accepts a
    /// bisector within 1 degree of the current facing.
    /// </summary>
    public int crossConnectedLaserID = -1;
    public bool isDragged;
    public bool isConnecting;
    private bool isActive = true;
    /// <summary>
    /// Animation types: 0 (the field default) joins a laser, 1 joins a mirror, 2 is a turn made for
    /// another mirror.
    /// </summary>
    private static int animationTowardsTypeLaser;
    private static int animationTowardsTypeMirror = 1;
    private static int animationTowardsTypeTurn = 2;
    private int laserCount;
    private GameInput gI;
    private Game g;
    private State state;
    private bool isLaserDirty;
    private UnityEngine.Transform ankle;
    /// <summary>
    /// Widest horizontal angle allowed between incoming and outgoing beam.
    /// </summary>
    private float maxAngle;
    private bool isDirty;
    /// <summary>
    /// Pending cross-connection direction; Update consumes it once the cross-connected laser is the
    /// last one joined.
    /// </summary>
    private UnityEngine.Vector3 crossConnectVector = UnityEngine.Vector3.zero;
    public bool isAnimated;
    private int animationTowardsType;
    private int animationConnectToMirrorID;
    private int animationConnectToLaserID;
    private UnityEngine.Quaternion footTowardsAnimationRotation;
    private UnityEngine.Quaternion ankleTowardsAnimationRotation;
    private UnityEngine.Quaternion footFromAnimationRotation;
    private UnityEngine.Quaternion ankleFromAnimationRotation;
    private float animationStartTime;
    private bool isTurnTooFar;
    public void Awake() {
        // The component sits on the mirror plane, whose parent is the ankle and grandparent, when
        // present, the foot. Tag Mirror allows 120 degrees, MirrorTurnable 180 and MirrorMoveable
        // 60; any other tag leaves 0.
        this.g = UnityEngine.GameObject.Find("/Game").GetComponent<Game>();
        this.gI = UnityEngine.GameObject.Find("/GameInput").GetComponent("GameInput") as GameInput;
        this.mirrorPlaneGO = this.transform.gameObject;
        this.ankle = this.transform.parent.transform;
        if (this.ankle.parent != null) this.foot = this.ankle.parent.transform;
        this.selector = this.g.SetupSelector(this.foot.gameObject, this.foot.gameObject.tag);
        if (this.foot.tag == "Mirror")
            this.maxAngle = 120.0f;
        else if (this.foot.tag == "MirrorTurnable")
            this.maxAngle = 180.0f;
        else if (this.foot.tag == "MirrorMoveable") this.maxAngle = 60.0f;
        for (var i = 0; i < 5; i++) this.laserIDs[i] = -1;
    }
    public void Start() {
        this.state = UnityEngine.GameObject.Find("/State(Clone)").GetComponent<State>();
        // Mirrors flagged offboard start hidden in stock.
        if (this.isOffboard && this.isActive) this.SetInactive();
    }
    public void Update() {
        if (this.isAnimated) {
            // The slerp parameter is twice the elapsed seconds, so the turn completes after half a
            // second; Slerp clamps it beyond that.
            this.foot.rotation = UnityEngine.Quaternion.Slerp(this.footFromAnimationRotation, this.footTowardsAnimationRotation, (UnityEngine.Time.time - this.
                animationStartTime) * 2);
            this.ankle.rotation = UnityEngine.Quaternion.Slerp(this.ankleFromAnimationRotation, this.ankleTowardsAnimationRotation, (UnityEngine.Time.time - this.
                animationStartTime) * 2);
            // Within 0.01 degrees both parts are set exactly, and the stored type picks the
            // follow-up. Type 0 joins the laser and type 1 joins the mirror. For type 2, the other
            // mirror's connect is cancelled when the turn was too far; otherwise this mirror's
            // first laser continues to it. Any other type cancels.
            if (UnityEngine.Quaternion.Angle(this.foot.rotation, this.footTowardsAnimationRotation) < 0.01f)
                if (UnityEngine.Quaternion.Angle(this.ankle.rotation, this.ankleTowardsAnimationRotation) < 0.01f) {
                    this.foot.rotation = this.footTowardsAnimationRotation;
                    this.ankle.rotation = this.ankleTowardsAnimationRotation;
                    this.isAnimated = false;
                    if (this.animationTowardsType == animationTowardsTypeLaser)
                        this.ConnectToLaser(this.animationConnectToLaserID);
                    else if (this.animationTowardsType == animationTowardsTypeMirror)
                        this.ConnectToMirror(this.animationConnectToMirrorID);
                    else if (this.animationTowardsType == animationTowardsTypeTurn)
                        if (this.isTurnTooFar) this.g.mirrorInstances[this.animationConnectToMirrorID].GetComponentInChildren<Mirror>().CancelConnect();
                        else this.g.laserInstances[this.laserIDs[0]].ConnectToMirror(this.animationConnectToMirrorID);
                        else this.CancelConnect();
                }
        } else if (this.crossConnectedLaserID != -1 && this.crossConnectVector != UnityEngine.Vector3.zero && this.crossConnectedLaserID == this.laserIDs[this.laserCount -
            1]) {
            this.CrossConnectToMirror(this.crossConnectVector, -1);
            this.crossConnectVector = UnityEngine.Vector3.zero;
        }
    }
    public void FixedUpdate() {
        // Lasers are revalidated once per physics step after a move, not inside Move.
        if (this.isDirty) {
            this.isDirty = false;
            this.g.ValidateLasers();
        }
    }
    public void SetYPos() {
        // Each stacking level adds 2 units: level 0 stands at 1.5, and level 1 (on a level-0
        // pillar) at 3.5.
        var y = 1.5f + this.level * 2;
        var newPos = this.foot.transform.position;
        newPos.y = y;
        this.foot.transform.position = newPos;
    }
    public void AimAtLaser(int id) {
        this.isTurnTooFar = false;
        var aimPoint = this.g.laserInstances[id].foot.position;
        // Aims half a unit above the laser's foot.
        aimPoint = aimPoint + new UnityEngine.Vector3(0, 0.5f, 0);
        this.LookAtTarget(aimPoint, animationTowardsTypeLaser, -1, id, false);
    }
    public void AimAtMirror(int id) {
        this.isTurnTooFar = false;
        var aimMirror = this.g.mirrorInstances[id].GetComponentInChildren<Mirror>();
        var aimPoint = aimMirror.GetMirrorPlaneAimPoint();
        this.LookAtTarget(aimPoint, animationTowardsTypeMirror, aimMirror.id, -1, false);
    }
    public void Move(int newTileX, int newTileZ) {
        var newLevel = 0;
        // Frees the old tile only when the mirror was on the board.
        if (this.isActive && !this.isOffboard) this.g.tileInstances[this.tileX, this.tileZ].SetEmpty(this.level);
        this.isOffboard = false;
        // On a pillar the mirror sits one level above it; otherwise at level 0.
        if (this.g.tileInstances[newTileX, newTileZ].IsPillar())
            newLevel = this.g.tileInstances[newTileX, newTileZ].GetPillar().level + 1;
        this.level = newLevel;
        this.SetYPos();
        var pos = this.foot.position;
        pos.x = this.g.tileInstances[newTileX, newTileZ].position.x;
        this.foot.position = pos;
        pos = this.foot.position;
        pos.z = this.g.tileInstances[newTileX, newTileZ].position.z;
        this.foot.position = pos;
        this.tileX = newTileX;
        this.tileZ = newTileZ;
        // Registers the foot on the new tile and marks lasers for revalidation in FixedUpdate.
        this.g.tileInstances[newTileX, newTileZ].Set(this.level, this.foot.gameObject);
        this.isDirty = true;
        this.state.PlaySound(2);
        this.isDragged = false;
    }
    public void SetOnBoard() {
        // Scans x, then z, over the 21 × 11 grid and places the mirror on the first existing tile
        // that is empty at level 0. Pushing both counters to their limits ends both loops. If no
        // tile is free, nothing changes.
        for (var x = 0; x < 21; x++)
            for (var z = 0; z < 11; z++)
                if (this.g.tileInstances[x, z] != null && this.g.tileInstances[x, z].IsEmpty(0)) {
                    this.SetActive();
                    this.Move(x, z);
                    x = 21;
                    z = 11;
                }
    }
    public void LookTo(UnityEngine.Vector3 aimPoint) {
        // Instant aim: the foot turns only horizontally while the ankle tilts fully toward the
        // point.
        this.foot.LookAt(new UnityEngine.Vector3(aimPoint.x, this.foot.position.y, aimPoint.z));
        this.ankle.LookAt(aimPoint);
    }
    public void LookAtTargetAndDeleteTurnTooFar(UnityEngine.Vector3 aimPoint, int animationTowardsT, int mirrorID, int laserID) {
        this.isTurnTooFar = false;
        this.LookAtTarget(aimPoint, animationTowardsT, mirrorID, laserID, false);
    }
    public void LookAtTarget(UnityEngine.Vector3 aimPoint, int animationTowardsT, int mirrorID, int laserID, bool is180Turn) {
        // Target rotations are found by applying LookAt and reading the result; the old rotations
        // are then restored so Update can animate between them.
        this.footFromAnimationRotation = this.foot.rotation;
        this.ankleFromAnimationRotation = this.ankle.rotation;
        // For a 180 degree turn the averaged beam direction is zero and the aim point is the plane
        // point itself, so the foot faces along its right axis instead.
        if (is180Turn)
            this.foot.LookAt(new UnityEngine.Vector3((this.foot.position + this.foot.right).x, this.foot.position.y, (this.foot.position + this.foot.right).z));
        else this.foot.LookAt(new UnityEngine.Vector3(aimPoint.x, this.foot.position.y, aimPoint.z));
        this.ankle.LookAt(aimPoint);
        this.footTowardsAnimationRotation = this.foot.rotation;
        this.ankleTowardsAnimationRotation = this.ankle.rotation;
        this.foot.rotation = this.footFromAnimationRotation;
        this.ankle.rotation = this.ankleFromAnimationRotation;
        this.animationTowardsType = animationTowardsT;
        this.animationConnectToMirrorID = mirrorID;
        this.animationConnectToLaserID = laserID;
        this.animationStartTime = UnityEngine.Time.time;
        this.isAnimated = true;
        // A mirror with no laser yet is marked as connecting.
        if (this.laserIDs[0] == -1) this.isConnecting = true;
        this.DisplayAngle();
        // Highlights the target's tile: the laser's when mirrorID is -1, otherwise the mirror's.
        if (mirrorID == -1)
            this.gI.StartAnimatingTile(0, this.g.laserInstances[laserID].GetComponentInChildren<Laser>().tileX, this.g.laserInstances[laserID].
                GetComponentInChildren<Laser>().tileZ);
        else
            this.gI.StartAnimatingTile(0, this.g.mirrorInstances[mirrorID].GetComponentInChildren<Mirror>().tileX, this.g.mirrorInstances[mirrorID].
                GetComponentInChildren<Mirror>().tileZ);
    }
    public void ConnectToLaser(int laser) {
        // Joins only if the laser accepts this mirror; when this foot is the cross-selected piece,
        // the laser is kept as the cross-connected one. A refusal marks the laser's tile with
        // animation 1 and plays sound 3.
        if (this.g.laserInstances[laser].GetComponentInChildren<Laser>().CanConnect(id)) {
            this.g.laserInstances[laser].GetComponentInChildren<Laser>().ConnectToMirror(this.id);
            if (this.gI.crossSelected != null && this.gI.crossSelected == this.foot) this.crossConnectedLaserID = laser;
        } else {
            this.gI.StartAnimatingTile(1, this.g.laserInstances[laser].GetComponentInChildren<Laser>().tileX, this.g.laserInstances[laser].
                GetComponentInChildren<Laser>().tileZ);
            if (this.gI.hitTransform != this.gI.crossSelected) {
                UnityEngine.Debug.Log("laser already connected I");
                this.state.PlaySound(3);
            } else {
                UnityEngine.Debug.Log("laser already connected");
                this.state.PlaySound(3);
            }
        }
    }
    public bool IsConnectedToLaser(int laser) {
        for (var i = 0; i < this.laserCount; i++)
            if (this.laserIDs[i] == laser) return true;
        return false;
    }
    public bool CanConnect() {
        // Asks the cross-connected laser when there is one, otherwise the first laser.
        return this.crossConnectedLaserID == -1 ? this.CanConnect(this.laserIDs[0]) : this.CanConnect(this.crossConnectedLaserID);
    }
    public bool CanConnect(int laser) {
        bool canConnect = false;
        // A mirror carrying no laser can never be joined.
        if (this.laserIDs[0] != -1) canConnect = this.g.laserInstances[laser].GetComponentInChildren<Laser>().CanConnect(id);
        return canConnect;
    }
    public void ConnectToMirror(int mirrorID) {
        // Fails when the target mirror cannot be joined, or when, cross-selecting from this foot,
        // this mirror already carries the target's first laser.
        var success = true;
        var mirror = this.g.mirrorInstances[mirrorID].GetComponentInChildren<Mirror>();
        if (mirror.CanConnect()) {
            if (this.gI.crossSelected != null && this.gI.crossSelected == this.foot && this.IsConnectedToLaser(mirror.laserIDs[0]))
                success = false;
        } else success = false;
        if (success) {
            // The target mirror turns toward this one; for a normal join the laser continues when
            // that turn animation ends in the target's Update.
            var isTurnWithinLimit = mirror.ConnectMirrorToMirror(this.id);
            if (this.gI.crossSelected != null && this.gI.crossSelected == this.foot)
                if (isTurnWithinLimit) this.crossConnectedLaserID = mirror.laserIDs[0];
        } else {
            // A refusal drops any pending cross connection and plays sound 3. The target's tile is
            // marked only when the hit piece is the cross-selected one but not this foot.
            this.CancelConnect();
            if (this.gI.hitTransform != this.gI.crossSelected) {
                UnityEngine.Debug.Log("laser the same, cant cross connect");
                this.state.PlaySound(3);
            } else if (this.gI.hitTransform != this.foot) {
                UnityEngine.Debug.Log("mirror not connected");
                this.gI.StartAnimatingTile(1, this.g.mirrorInstances[mirrorID].GetComponentInChildren<Mirror>().tileX, this.g.mirrorInstances[mirrorID].
                    GetComponentInChildren<Mirror>().tileZ);
                this.state.PlaySound(3);
            }
        }
    }
    public bool ConnectMirrorToMirror(int mirrorID) {
        // Only a mirror already carrying a laser can turn to pass it on; the turn is judged from
        // its laser's previous reference aim point to the new mirror's plane point.
        if (this.laserIDs[0] != -1) {
            var mirror = this.g.mirrorInstances[mirrorID].GetComponentInChildren<Mirror>();
            var nextAimPoint = mirror.GetMirrorPlaneAimPoint();
            var currentAimPoint = this.g.laserInstances[this.laserIDs[0]].GetComponentInChildren<Laser>().GetPreviousMirrorReferenceAimPoint();
            if (this.IsTurnTooFar(currentAimPoint, nextAimPoint, mirrorID))
                this.DisplayAngle();
            return !this.isTurnTooFar;
        } else {
            UnityEngine.Debug.Log("mirror not connected to laser II");
            return false;
        }
    }
    public void CrossConnectToMirror(UnityEngine.Vector3 rightVector, int laser) {
        if (laser != -1) this.crossConnectedLaserID = laser;
        // Checks whether the beam of the cross-connected laser can leave toward the plane point
        // shifted by rightVector. If not, the angle is shown and g.PerformUndo(0) runs; otherwise
        // the laser continues along that vector. The cross-connected ID is cleared either way.
        var currentAimPoint = this.g.laserInstances[this.crossConnectedLaserID].GetComponentInChildren<Laser>().GetPreviousMirrorReferenceAimPoint();
        if (this.IsTurnTooFar(currentAimPoint, this.GetMirrorPlaneAimPoint() + rightVector, -1)) {
            this.DisplayAngle();
            if (this.crossConnectedLaserID != -1) {
                UnityEngine.Debug.Log("mirror perform undo");
                this.g.PerformUndo(0);
            }
        } else this.g.laserInstances[this.crossConnectedLaserID].ConnectToMirrorOuterCross(rightVector);
        this.crossConnectedLaserID = -1;
    }
    public void CrossConnect(UnityEngine.Vector3 crossConnect, int laser, int mirror) {
        // Joins the given laser, or else the mirror, and stores the vector for Update to finish
        // the cross connection later.
        if (laser != -1) this.ConnectToLaser(laser);
        else this.ConnectToMirror(mirror);
        this.crossConnectVector = crossConnect;
    }
    public bool IsTurnTooFar(UnityEngine.Vector3 from, UnityEngine.Vector3 to, int mirrorID) {
        // get direction vectors and midVec, both in relation to foot.position
        this.isTurnTooFar = false;
        // Both beam directions start at the plane point and are scaled to length 10, so their
        // average lies on the bisector the mirror must face to reflect one into the other; beams
        // 90 degrees apart give a bisector 45 degrees from each.
        var dir1 = (from - this.GetMirrorPlaneAimPoint()).normalized * 10;
        var dir2 = (to - this.GetMirrorPlaneAimPoint()).normalized * 10;
        var midVec = UnityEngine.Vector3.Lerp(dir1, dir2, 0.5f);
        // The horizontal angle between the beams is rounded before comparing with maxAngle, so
        // 60.4 passes a limit of 60 and 121 fails 120. Without a cross connection the turn starts
        // even when too far, and is cancelled when it ends.
        var aimPoint = midVec + this.GetMirrorPlaneAimPoint();
        // if cross connecting and midVec between vectors is < or > out of angle bounds
        if (this.crossConnectedLaserID != -1 && UnityEngine.Mathf.Abs(UnityEngine.Vector3.Angle(midVec, this.transform.forward)) > 1)
            this.isTurnTooFar = true;
        // else if < or > other direction vector of angle bounds
        if (!this.isTurnTooFar && UnityEngine.Mathf.Round(UnityEngine.Vector3.Angle(new UnityEngine.Vector3(dir1.x, 0, dir1.z), new UnityEngine.Vector3(dir2.x, 0, dir2.z))) >
            this.maxAngle) this.isTurnTooFar = true;
        // otherwise, not out of bounds
        if (this.crossConnectedLaserID == -1)
            if (UnityEngine.Mathf.Round(UnityEngine.Vector3.Angle(new UnityEngine.Vector3(dir1.x, 0, dir1.z), new UnityEngine.Vector3(dir2.x, 0, dir2.z))) == 180)
                this.LookAtTarget(aimPoint, animationTowardsTypeTurn, mirrorID, -1, true);
            else this.LookAtTarget(aimPoint, animationTowardsTypeTurn, mirrorID, -1, false);
        return this.isTurnTooFar;
    }
    public void SetConnected(int laser) {
        // Only a join without a cross connection counts toward g.mirrorUsedCountCurrent; a cross
        // join records the flagged undo entry instead.
        this.laserIDs[this.laserCount] = laser;
        this.laserCount++;
        if (this.crossConnectedLaserID == -1) {
            this.g.mirrorUsedCountCurrent++;
            this.g.AddUndo(laser, this.id, -1);
        } else this.g.AddUndo(laser, this.id, -1, true);
        this.isConnecting = false;
    }
    public void SetConnectedContinued(int laser) {
        // Same push as SetConnected, but always with the flagged undo entry and never counted.
        this.laserIDs[this.laserCount] = laser;
        this.laserCount++;
        this.g.AddUndo(laser, this.id, -1, true);
        this.isConnecting = false;
    }
    public void CancelConnect() {
        // Clears the pending cross connection and connecting flag but keeps joined lasers.
        this.isConnecting = false;
        this.crossConnectVector = UnityEngine.Vector3.zero;
        this.crossConnectedLaserID = -1;
    }
    public void SetDisconnected(bool wasCrossConnected) {
        // Pops the most recent laser, so lasers leave in reverse order of joining; the used count
        // drops only for joins that were counted.
        this.crossConnectedLaserID = -1;
        this.crossConnectVector = UnityEngine.Vector3.zero;
        this.laserIDs[this.laserCount - 1] = -1;
        this.laserCount--;
        if (!wasCrossConnected) this.g.mirrorUsedCountCurrent--;
    }
    public UnityEngine.Vector3 GetMirrorPlaneAimPoint() {
        // A quarter unit in front of the plane; serves as beam target and as origin for turn
        // checks.
        return this.transform.position + this.transform.forward * 0.25f;
    }
    public void SetInactive() {
        // A mirror still in stock stands on no tile; its tile may hold another piece.
        if (!this.isOffboard) this.g.tileInstances[this.tileX, this.tileZ].SetEmpty(this.level);
        this.isOffboard = true;
        // Hides the whole foot hierarchy and the selector.
        this.foot.gameObject.SetActiveRecursively(false);
        this.selector.gameObject.active = false;
        this.isActive = false;
    }
    public void SetActive() {
        this.selector.gameObject.active = true;
        this.isActive = true;
    }
    public void DisplayAngle() {
        // Spawns an angle marker at the ankle, facing opposite the plane and parented to it, and
        // passes on whether the turn was too far; too-far turns also play sound 1.
        var angle = UnityEngine.Object.Instantiate(this.anglePrefab, this.ankle.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
        angle.transform.forward = -this.transform.forward;
        angle.transform.parent = this.ankle;
        angle.GetComponent<Angle>().isTurnTooFar = this.isTurnTooFar;
        if (this.isTurnTooFar) this.state.PlaySound(1);
    }
}
