// Stand-in for the Unity engine (not the engine): the built-in components and assets, kept plain.
// Nothing is drawn or played; what the scripts set is kept so that a test can read it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Material(string contents) { name = contents; }
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height) {}
		public void SetPixel(int x, int y, Color color) {}
		public void Apply() {}
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class AudioClip : Object {}

	public class AnimationClip : Object {}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Renderer : Behaviour
	{
		Material _material;
		public Material material
		{
			get { return _material ?? (_material = new Material("Default")); }
			set { _material = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	/// <summary>A box centred on its object and sized by the object's scale.</summary>
	public class Collider : Behaviour {}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public class Animator : Behaviour
	{
		/// <summary>Host call: the clip that the scene's state machine would be playing.</summary>
		public string hostClip;
		Dictionary<string, object> _values = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { _values[name] = value; }
		public void SetInteger(string name, int value) { _values[name] = value; }
		public bool GetBool(string name) { object v; return _values.TryGetValue(name, out v) && (bool)v; }
		public int GetInteger(string name) { object v; return _values.TryGetValue(name, out v) ? (int)v : 0; }

		public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
		{
			if (string.IsNullOrEmpty(hostClip)) return new AnimationInfo[0];
			return new AnimationInfo[] { new AnimationInfo { clip = new AnimationClip { name = hostClip } } };
		}
	}

	/// <summary>Plays nothing; counts the plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public int plays;
		public bool isPlaying;
		public void PlayOneShot(AudioClip clip) { plays++; }
		public void Play() { plays++; isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Scene.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		/// <summary>Orthographic and unrotated: screen pixels map onto the x/y plane, looking along +z.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
	}
}
