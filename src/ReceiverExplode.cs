/*
 * Debris burst for an exploded receiver: child rigidbodies are pushed outward, the pieces are
 * recoloured and spun, and the object is removed after 2.5 s.
 */
using UnityEngine;

[System.Serializable]
public class ReceiverExplode : MonoBehaviour {
	
	public Material[] materials;
	public int materialIndex;	

	private Rigidbody[] rigidbodies;
	private Transform[] sides;
	
	public void Start () {
		rigidbodies = transform.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody rb in rigidbodies)
			rb.AddExplosionForce(500 + Random.value * 500, transform.position, 0.0f, 0.15f + Random.value/10);
		
		sides = transform.GetComponentsInChildren<Transform>();
		// Index 0 is this object's own transform, which GetComponentsInChildren includes, so only
		// the pieces are recoloured and spun.
		for (int i = 1; i < sides.Length; i++)
			sides[i].renderer.material = materials[materialIndex];
		Destroy(transform.gameObject, 2.5f);
	}
	
	public void FixedUpdate() {
		for (int i = 1; i < sides.Length; i++)
			sides[i].Rotate(2, 3, 5);
	}
}
