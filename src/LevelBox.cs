/*
 * Spins a level box about its vertical axis each frame, counter-rotates its "LevelName" text,
 * pulls that text along negative z more the nearer the box sits to x = 0, swaps materials for
 * active and inactive states, and hands animation end to the Levels object at "/Levels".
 */
using System;
using UnityEngine;

[global::System.Serializable]
public class LevelBox : MonoBehaviour
{
	public Material[] materials;
	private Quaternion rotationCurrent;
	private Component[] textMeshes;
	private Levels levels;

	public LevelBox()
	{
		rotationCurrent = Quaternion.identity;
	}

	public virtual void Awake()
	{
		textMeshes = gameObject.GetComponentsInChildren(typeof(TextMesh));
		levels = GameObject.Find("/Levels").GetComponent(typeof(Levels)) as Levels;
	}

	public virtual void Update()
	{
		// Restores the untilted rotation saved last frame, so the spin builds up only around the
		// vertical axis.
		transform.rotation = rotationCurrent;
		foreach (Component component in textMeshes)
		{
			if (component.tag == "LevelName")
			{
				Vector3 position = component.transform.position;
				// Resets the text to the box's depth, clearing last frame's offset.
				position.z = transform.position.z;
				component.transform.position = position;
			}
		}
		transform.Rotate(Vector3.up * Time.deltaTime * 20);
		rotationCurrent = transform.rotation;
		foreach (Component component in textMeshes)
		{
			if (component.tag == "LevelName")
			{
				component.transform.Rotate(Vector3.up * Time.deltaTime * -20);
				float distanceFromCentre = Mathf.Clamp(Mathf.Abs(transform.position.x), 0, 1);
				Vector3 position = component.transform.position;
				// At x = 0 the text moves 2 units along negative z; at |x| ≥ 1 it does not move.
				position.z = position.z - (2 - distanceFromCentre * 2);
				component.transform.position = position;
			}
		}
		// The 15-degree tilt is applied after the rotation is saved, so it never accumulates.
		transform.RotateAround(transform.position, Vector3.right, -15);
	}

	public virtual void SetActive()
	{
		// Index 0 is the active material and index 1 the inactive one.
		transform.renderer.material = materials[0];
	}

	public virtual void SetInactive()
	{
		transform.renderer.material = materials[1];
	}

	public virtual void AnimatedEnded()
	{
		levels.PlayLevel();
	}

	public virtual void Main()
	{
	}
}
