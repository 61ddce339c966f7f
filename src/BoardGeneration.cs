using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the board's mesh data, one hexagon a tile. Game.SetupBoard turns the three lists into the
/// mesh of HexFieldNew once every tile has been added.
/// </summary>
[System.Serializable]
public class BoardGeneration : MonoBehaviour {

	// Rows lie xDistance apart in z, and the tiles of a row yDistance apart in x.
	public float xDistance = 1.60215f;
	public float yDistance = 1.85f;

	public List<Vector3> allVertices = new List<Vector3>();
	public List<Vector2> allUVs = new List<Vector2>();
	public List<int> allTriangles = new List<int>();

	/// <summary>
	/// Adds the hexagon around (offsetX + x, y, offsetZ + z): its centre and six corners, and the
	/// UVs around the atlas cell centred on (u, v), a quarter of the texture wide.
	/// </summary>
	public virtual void CreateHex7(float offsetX, float y, float offsetZ, float z, float x, float u, float v) {
		int centre = allVertices.Count;
		// Rows of pointed hexagons lie one and a half corner radii apart.
		float radius = xDistance / 1.5f;
		allVertices.Add(new Vector3(offsetX + x, y, offsetZ + z));
		allUVs.Add(new Vector2(u, v));
		for (int i = 0; i < 6; i++) {
			Vector3 corner = Quaternion.Euler(0, i * 60, 0) * Vector3.forward;
			allVertices.Add(allVertices[centre] + corner * radius);
			allUVs.Add(new Vector2(u + corner.x * 0.25f, v + corner.z * 0.25f));
			// Clockwise seen from above, so the face looks up.
			allTriangles.Add(centre);
			allTriangles.Add(centre + 1 + i);
			allTriangles.Add(centre + 1 + (i + 1) % 6);
		}
	}
}
