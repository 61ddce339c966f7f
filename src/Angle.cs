/*
 * Fades the material's colour in, holds it, then fades it out and destroys the object, all timed
 * from Start over about two and a half seconds. With isTurnTooFar set the tint is red and blinks
 * while held; otherwise it is white.
 */
using UnityEngine;


public class Angle : MonoBehaviour
{
    
    public bool isTurnTooFar;
    
    private float alpha;
    
    private float startTime;
    
    private float green = 1.0f;
    
    private float yellow = 1.0f;
    
    private static float alphaMax = 0.75f;
    
    public virtual void Start()
    {
        if (isTurnTooFar)
        {
            green = 0;
            yellow = 0;
        }
        transform.renderer.material.SetColor("_Color",new Color(1,green,yellow,alpha));
        startTime = Time.time;
    }
    
    public virtual void Update()
    {
        // After 2 s alpha falls by 2 per second, so from about 0.75 it reaches zero in roughly
        // 0.375 s before the object is destroyed.
        if (Time.time - startTime >= 2.0f)
        {
            if (alpha > 0)
            {
                alpha -= Time.deltaTime * 2;
                transform.renderer.material.SetColor("_Color",new Color(1,green,yellow,alpha));
            }
            else
            {
                Destroy(transform.gameObject);
            }
        }
        else
        {
            if (Time.time - startTime <= 0.75f)
            {
                // Alpha starts at 0 and rises 2 per second, reaching alphaMax after about 0.375 s;
                // the last frame's step can overshoot it slightly.
                if (alpha < alphaMax)
                {
                    alpha += Time.deltaTime * 2;
                    transform.renderer.material.SetColor("_Color",new Color(1,green,yellow,alpha));
                }
            }
            else
            {
                if (isTurnTooFar)
                {
                    // Between 0.75 s and 2 s the red tint blinks, alpha bouncing between 0 and 0.8
                    // on Time.time * 4, so one full cycle takes 0.4 s.
                    transform.renderer.material.SetColor("_Color",new Color(1,green,yellow,Mathf.PingPong(Time.time * 4,0.8f)));
                }
            }
        }
    }
}
