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
		textMeshes = (gameObject.GetComponentsInChildren(typeof(TextMesh)) as Component[]);
		levels = (GameObject.Find("/Levels").GetComponent(typeof(Levels)) as Levels);
	}

	public virtual void Update()
	{
		// Restores the untilted rotation saved last frame, because the -15 degree tilt applied at
		// the end of the frame must not pile up frame after frame.
		transform.rotation = rotationCurrent;
		int k3 = 0;
		Component[] array = textMeshes;
		int length;
		for (length = array.Length; k3 < length; k3++)
		{
			Component component;
			component = array[k3];
			if ((!(component.tag != "LevelName")))
			{
				float z;
				// Snaps each LevelName label back to the box's depth so the forward offset below
				// is applied fresh each frame instead of adding up.
				z = transform.position.z;
				Vector3 position;
				position = component.transform.position;
				float num;
				position.z = (num = z);
				Vector3 vector;
				component.transform.position = (vector = position);
			}
		}
		transform.Rotate(Vector3.up * Time.deltaTime * 20);
		rotationCurrent = transform.rotation;
		int k2 = 0;
		Component[] array2 = textMeshes;
		int length2;
		for (length2 = array2.Length; k2 < length2; k2++)
		{
			Component component2;
			component2 = array2[k2];
			if ((!(component2.tag != "LevelName")))
			{
				// Cancels the box's 20 degrees per second spin so the label stays turned to the
				// viewer.
				component2.transform.Rotate(Vector3.up * Time.deltaTime * -20);
				float num2;
				// With x clamped to 0..1, a box at x=0 pulls its label 2 units forward and one at
				// |x|>=1 pulls it by 0.
				num2 = Mathf.Clamp(Mathf.Abs(transform.position.x), 0, 1);
				float z2;
				z2 = component2.transform.position.z - (2 - num2 * 2);
				Vector3 position2;
				position2 = component2.transform.position;
				float num3;
				position2.z = (num3 = z2);
				Vector3 vector2;
				component2.transform.position = (vector2 = position2);
			}
		}
		transform.RotateAround(transform.position, Vector3.right, -15);
	}

	public virtual void SetActive()
	{
		// Index 0 is the selected material and index 1 the deselected one, so materials needs at
		// least two entries.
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
