/*
 * A three-ring selection marker that follows its selected parent in x and z only. It fades in when
 * created, and after FadeOut it fades out and then destroys itself. Start tints the rings white
 * for types 0 and 2 and orange otherwise, always fully transparent at first.
 */
using UnityEngine;

[System.Serializable]
public class SelectedRing : MonoBehaviour {
	
	public Transform selectedParent;
	public Material material;
	public int type;
	
	private Transform[] rings;
	private float animationStart;
	private bool isFadingOut;
	
	private static float animationDuration = 1.0f;

	public void Awake() {
		rings = new Transform[3];
		rings[0] = transform.Find("Ring").transform;
		rings[1] = transform.Find("Ring.001").transform;
		rings[2] = transform.Find("Ring.002").transform;
	}

	public void Start() {
		for (int i = 0; i < 3; i++) {
			rings[i].renderer.material = material;
			if (type == 0 || type == 2)
				rings[i].renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			else
				rings[i].renderer.material.color = new Color(1.0f, 0.5f, 0.0f, 0.0f);
		}
		animationStart = Time.time;
	}

	public void Update () {
		if (selectedParent != null) {
			Vector3 position = transform.position;
			position.x = selectedParent.position.x;
			transform.position = position;
			position = transform.position;
			position.z = selectedParent.position.z;
			transform.position = position;
		}
		
		if (isFadingOut) {
			if (rings[0].renderer.material.color.a > 0 && animationStart + animationDuration > Time.time) {
				for (int i = 0; i < 3; i++) {
					Color ringColor = rings[i].renderer.material.color;
					// The fraction is the elapsed time and the start value is the current alpha,
					// so each frame moves further toward the target; the animation stops after one
					// second even if the target was not reached.
					ringColor.a = Mathf.Lerp(rings[i].renderer.material.color.a, 0.0f, Time.time - animationStart);
					rings[i].renderer.material.color = ringColor;
				}
			}
			else {
				// Reached once the alpha hits 0 or the second has passed.
				Destroy(transform.gameObject);
			}
		}
		else {
			if (rings[0].renderer.material.color.a < 1 && animationStart + animationDuration > Time.time) {
				for (int i = 0; i < 3; i++) {
					Color ringColor = rings[i].renderer.material.color;
					ringColor.a = Mathf.Lerp(rings[i].renderer.material.color.a, 1.0f, Time.time - animationStart);
					rings[i].renderer.material.color = ringColor;
				}
			}
		}
	}

	public void FadeOut() {
		isFadingOut = true;
		animationStart = Time.time;
	}
}
