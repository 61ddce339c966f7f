/*
 * Counts three seconds from Start, then loads the scene with build index 1.
 */
using System;

[Serializable()]
public class Intro : UnityEngine.MonoBehaviour
{
    private float startTime;

    public virtual void Start()
    {
        this.startTime = UnityEngine.Time.time;
    }

    public virtual void Update()
    {
        if (this.startTime + 3f < UnityEngine.Time.time)
        {
            UnityEngine.Application.LoadLevel(1);
        }
    }
}
