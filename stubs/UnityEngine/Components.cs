// Stand-in for Unity's cameras, audio, animation, particles, rendering state and UI: they hold and
// report their state; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main => Engine.Live().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

		// perspective projection: (0,0) bottom left, (1,1) top right, z the depth
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = local.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), w = h * Screen.width / Screen.height;
			return new Vector3(0.5f + 0.5f * local.x / w, 0.5f + 0.5f * local.y / h, local.z);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float playedAt = float.NegativeInfinity;

		public void Play() => playedAt = Time.time;
		public bool isPlaying => clip != null && (loop ? playedAt > float.NegativeInfinity : Time.time - playedAt < clip.length);
	}

	public class Animator : Behaviour
	{
		string state = "";
		float enteredAt;

		/// <summary>
		/// transitionDuration is ignored here, and the state switches at once; Unity blends over
		/// the given time.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration)
		{
			state = stateName;
			enteredAt = Time.time;
		}

		/// <summary>
		/// normalizedTime here is seconds since the last CrossFade, and layerIndex is ignored.
		/// Unity gives the fraction of the state's length played on the layer asked for.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, Time.time - enteredAt);
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		public AnimatorStateInfo(string state, float normalizedTime) { this.state = state; this.normalizedTime = normalizedTime; }
		public float normalizedTime { get; }
		public bool IsName(string name) => state == name;
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// linear between its keys, clamped at both ends
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
	}

	public class Gradient
	{
		public GradientColorKey[] colorKeys = new GradientColorKey[0];

		public Color Evaluate(float time)
		{
			if (colorKeys.Length == 0) return Color.white;
			if (time <= colorKeys[0].time) return colorKeys[0].color;
			for (int i = 1; i < colorKeys.Length; i++)
				if (time <= colorKeys[i].time)
					return Color.Lerp(colorKeys[i - 1].color, colorKeys[i].color, (time - colorKeys[i - 1].time) / (colorKeys[i].time - colorKeys[i - 1].time));
			return colorKeys[colorKeys.Length - 1].color;
		}
	}

	public class ParticleSystem : Component
	{
		public int particleCount;
		public bool emissionEnabled = true;
		public float startRotation, startRotationX, startRotationY, startRotationZ;

		/// <summary>
		/// Emit only adds to a count that nothing here lowers; in Unity particles die and the count
		/// falls.
		/// </summary>
		public void Emit(int count) => particleCount += count;
		public EmissionModule emission => new EmissionModule(this);
		public MainModule main => new MainModule(this);

		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) => this.system = system;
			public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
		}

		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) => this.system = system;
			public float startRotation { get => system.startRotation; set => system.startRotation = value; }
			public float startRotationX { get => system.startRotationX; set => system.startRotationX = value; }
			public float startRotationY { get => system.startRotationY; set => system.startRotationY = value; }
			public float startRotationZ { get => system.startRotationZ; set => system.startRotationZ = value; }
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetFloat(string property, float value) => floats[property] = value;
		public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0;
		public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
		public Vector2 GetTextureOffset(string property) => offsets.TryGetValue(property, out Vector2 v) ? v : new Vector2();

		internal Renderer owner; // the renderer whose own instance this is
		internal Material Instance(Renderer renderer)
		{
			var instance = new Material { color = color, owner = renderer };
			foreach (var pair in floats) instance.floats[pair.Key] = pair.Value;
			foreach (var pair in offsets) instance.offsets[pair.Key] = pair.Value;
			return instance;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		// as Unity's: read, it gives this renderer its own instance of what was assigned, copied once
		public Material material { get => shared == null || shared.owner == this ? shared : shared = shared.Instance(this); set => shared = value; }
		public Material sharedMaterial => shared;
		public string sortingLayerName = "Default";
	}

	public class MeshRenderer : Renderer { }

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
	}

	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Light : Behaviour { }

	public class Sprite : Object { }

	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// min and max are dropped here; Unity keeps them for the inspector slider.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	// editor drawing: nothing is drawn
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class GL
	{
		public static bool wireframe { get; set; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		/// <summary>
		/// Does nothing here; Unity resizes the image's rect to its sprite.
		/// </summary>
		public void SetNativeSize() { }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
