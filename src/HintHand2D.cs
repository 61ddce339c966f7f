/*
 * Animates an on-screen hint hand drawn by a GUITexture: Awake caches the component, Set places
 * the object, sets the inset's x and y and picks a texture, and Update slides it back and forth.
 */
using System;

[Serializable()]
public class HintHand2D : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D[] textures;

    private UnityEngine.Vector3 maxPoint;

    private UnityEngine.Vector3 minPoint;

    private UnityEngine.GUITexture tex;

    public virtual void Awake()
    {
        this.tex = (UnityEngine.GUITexture)transform.GetComponent(typeof(UnityEngine.GUITexture));
    }

    public virtual void Update()
    {
        transform.position = UnityEngine.Vector3.Lerp(this.minPoint, this.maxPoint, UnityEngine.Mathf.PingPong(UnityEngine.Time.time, 1));
    }

    public virtual void Set(UnityEngine.Vector3 pos, UnityEngine.Vector2 pixelInset)
    {
        this.Set(pos, pixelInset, 0);
    }

    public virtual void Set(UnityEngine.Vector3 pos, UnityEngine.Vector2 pixelInset, int type)
    {
        transform.position = pos;
        UnityEngine.Rect currentInset = this.tex.pixelInset;
        this.tex.pixelInset = new UnityEngine.Rect(pixelInset.x, pixelInset.y, currentInset.width, currentInset.height);
        this.minPoint = transform.position;
        // The range is 0.05 in x, and PingPong of raw time covers one leg per second.
        this.maxPoint = transform.position + new UnityEngine.Vector3(0.05f, 0, 0);
        // type indexes textures; the two-argument Set uses 0.
        this.tex.texture = this.textures[type];
    }
}
