/*
 * Bobs a hint hand back and forth between two points: a Set overload places it, turns it toward a
 * target and picks the range and speed, and Update then moves it along that range every frame.
 */
using System;

[Serializable()]
public class HintHand : UnityEngine.MonoBehaviour
{
    private UnityEngine.Vector3 maxPoint;

    private UnityEngine.Vector3 minPoint;

    private float speed;

    public virtual void Update()
    {
        transform.position = UnityEngine.Vector3.Lerp(minPoint, maxPoint, UnityEngine.Mathf.PingPong(UnityEngine.Time.time * speed, 1));
    }

    public virtual void Set(UnityEngine.Vector3 pos, UnityEngine.Vector3 lookAt)
    {
        transform.position = pos;
        transform.LookAt(lookAt);
        this.minPoint = transform.position;
        // The far end is one unit behind the hand along its facing, so it bobs toward and away
        // from the target.
        this.maxPoint = transform.position - transform.forward;
        this.speed = 1f;
    }

    public virtual void Set(UnityEngine.Vector3 min, UnityEngine.Vector3 max, UnityEngine.Vector3 lookAt)
    {
        transform.position = min;
        transform.LookAt(lookAt);
        this.minPoint = transform.position;
        this.maxPoint = max;
        this.speed = 0.3f;
    }
}
