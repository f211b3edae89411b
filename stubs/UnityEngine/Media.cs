// Stand-in for the engine's camera, sound, animation, particles and rendering (UnityEngine API).
// The camera really projects (orthographic, from its position; rotation is not used); the rest
// has no output here, so it keeps its state and prints one line where a player would see or hear
// something.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		/// <summary>Layers this camera sees; the GUI kit uses it to find the camera of a control.</summary>
		public int cullingMask = -1;

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel + c.x, (p.y - Screen.height / 2f) * UnitsPerPixel + c.y, c.z + p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
		}
	}

	public class AudioClip : Object
	{
		/// <summary>The host names its clips; there is no sound data.</summary>
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, isPlaying;

		public void Play()
		{
			isPlaying = clip != null;
			Debug.Log("[audio] " + name + " plays " + (clip ? clip.name : "nothing") + (loop ? " (loop)" : "") + " at volume " + volume.ToString("0.##"));
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip shot)
		{
			Debug.Log("[audio] " + name + " plays " + (shot ? shot.name : "nothing") + " once at volume " + volume.ToString("0.##"));
		}
	}

	public class Animation : Behaviour
	{
		public string playing;
		public bool Play() { return Play("default"); }
		public bool Play(string clipName)
		{
			playing = clipName;
			Debug.Log("[anim] " + name + " plays " + clipName);
			return true;
		}
		public void Stop() { playing = null; }
		public void Stop(string clipName) { if (playing == clipName) playing = null; }
		public void Rewind() { }
		public void Rewind(string clipName) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; Debug.Log("[particles] " + name + " plays"); }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		public Material sharedMaterial { get { return shared ?? (shared = new Material { name = name }); } }
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
		public void Optimize() { }
	}
}
