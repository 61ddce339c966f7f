// Stand-in for the Unity engine's rendering, GUI elements, animation and sound. Nothing is drawn:
// materials, colours, line points, mesh data and texts are kept so the host can print them. Art is
// blank placeholders that have names. Sounds are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class Material : Object {
	public Color color = new Color(1, 1, 1, 1);

	public Material(string name) { this.name = name; }

	internal Material(Material source) {
		name = source.name;
		color = source.color;
	}

	public void SetColor(string property, Color value) { color = value; }
}

public class Texture : Object {
	public int width;
	public int height;
}

public class Texture2D : Texture {
	public Texture2D(int width, int height) {
		this.width = width;
		this.height = height;
	}
}

public class AudioClip : Object {
	public AudioClip(string name) { this.name = name; }
}

public class Mesh : Object {
	public Vector3[] vertices = new Vector3[0];
	public Vector2[] uv = new Vector2[0];
	public int[] triangles = new int[0];

	public void Clear() {
		vertices = new Vector3[0];
		uv = new Vector2[0];
		triangles = new int[0];
	}

	public void RecalculateBounds() {
	}

	public void RecalculateNormals() {
	}
}

public class MeshFilter : Component {
	public Mesh mesh = new Mesh();
}

public class Renderer : Component {
	Material[] shared = new Material[0];
	// A renderer's materials become its own copies the first time they are read, as in Unity.
	[NonSerialized]
	bool owned;

	public Material material {
		get { return materials.Length > 0 ? materials[0] : null; }
		set {
			shared = new Material[] { value };
			owned = true;
		}
	}

	public Material[] materials {
		get {
			if (!owned) {
				shared = Array.ConvertAll(shared, m => m == null ? null : new Material(m));
				owned = true;
			}
			return shared;
		}
		set {
			shared = value;
			owned = false;
		}
	}
}

public class LineRenderer : Renderer {
	internal List<Vector3> positions = new List<Vector3>();

	public void SetVertexCount(int count) {
		while (positions.Count < count)
			positions.Add(Vector3.zero);
		positions.RemoveRange(count, positions.Count - count);
	}

	public void SetPosition(int index, Vector3 position) { positions[index] = position; }

	public void SetWidth(float start, float end) {
	}
}

public class TextMesh : Component {
	public string text = "";
}

public class ParticleEmitter : Component {
}

public class GUIElement : Component {
	// The screen rect: the position as a viewport point plus the pixel inset.
	internal virtual Rect ScreenRect() { return new Rect(0, 0, 0, 0); }

	public bool HitTest(Vector3 screenPosition) { return ScreenRect().Contains(screenPosition); }
}

public class GUITexture : GUIElement {
	public Texture texture;
	public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public Rect pixelInset;

	internal override Rect ScreenRect() {
		Vector3 p = transform.position;
		return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}
}

public class GUIText : GUIElement {
	public string text = "";
	public Vector2 pixelOffset;
	[NonSerialized]
	Material ownMaterial = new Material("font");

	public Material material {
		get { return ownMaterial; }
	}
}

public class AnimationEvent {
	public float time;
	public string functionName;
}

public class AnimationClip : Object {
	public float length;
	internal List<AnimationEvent> events = new List<AnimationEvent>();

	public void AddEvent(AnimationEvent e) { events.Add(e); }
}

// Plays its clip; each event calls its method on the object when the clip's time passes it.
public class Animation : Component {
	public AnimationClip clip;
	float time;

	public void Play() {
		time = 0;
		if (!Engine.playing.Contains(this))
			Engine.playing.Add(this);
	}

	internal void Advance(float delta) {
		float before = time;
		time += delta;
		foreach (AnimationEvent e in clip.events)
			if (e.time > before && e.time <= time || before == 0 && e.time == 0)
				foreach (Component c in gameObject.components.ToArray())
					if (c is MonoBehaviour)
						Engine.Call(c, e.functionName);
		if (time >= clip.length || destroyed)
			Engine.playing.Remove(this);
	}
}

public class AudioSource : Component {
	public AudioClip clip;

	public void Play() { Engine.print("music: " + clip.name); }

	public void Stop() { Engine.print("music: stop"); }

	public void PlayOneShot(AudioClip sound) { Engine.print("sound: " + sound.name); }
}

}
