// Stand-in for Unity's engine: cameras, renderers, meshes, materials, colliders, animation and
// sound. Nothing is drawn or heard: they hold and compute the values the scripts read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;

		public static Camera main
		{
			get
			{
				return Engine.objects.Where(go => go.activeInHierarchy && go.tag == "MainCamera")
					.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
	}

	public class Texture : Object { }

	public class Shader : Object
	{
		internal static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>
		/// The properties this shader declares; the build's shaders are art and not here, so a
		/// shader declares none unless one is given it.
		/// </summary>
		public readonly List<string> properties = new List<string>();

		/// <summary>
		/// Unlike Unity, where Shader.Find gives null for a shader it cannot find, this stub makes
		/// and caches a new empty Shader for any name, so one name always returns the same object.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out var shader)) shaders[name] = shader = new Shader { name = name };
			return shader;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> _properties;

		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader ? shader.name : "";
			_properties = new Dictionary<string, object>();
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			_properties = new Dictionary<string, object>(source._properties);
		}

		public Color color
		{
			get { return _properties.TryGetValue("_Color", out var value) ? (Color)value : Color.white; }
			set { _properties["_Color"] = value; }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public bool HasProperty(string name) { return _properties.ContainsKey(name) || (shader && shader.properties.Contains(name)); }

		public void SetFloat(string name, float value) { _properties[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetVector(string name, Vector4 value) { _properties[name] = value; }
		public Vector4 GetVector(string name) { return Get<Vector4>(name); }
		public void SetTexture(string name, Texture value) { _properties[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name); }

		T Get<T>(string name) { return _properties.TryGetValue(name, out var value) ? (T)value : default(T); }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		public Bounds bounds
		{
			get
			{
				var result = new Bounds();
				if (vertices.Length == 0) return result;
				result.SetMinMax(
					new Vector3(vertices.Min(v => v.x), vertices.Min(v => v.y), vertices.Min(v => v.z)),
					new Vector3(vertices.Max(v => v.x), vertices.Max(v => v.y), vertices.Max(v => v.z)));
				return result;
			}
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		Material _material;
		bool _ownMaterial;

		public bool enabled = true;
		public bool useLightProbes = true;
		public bool receiveShadows = true;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;

		public Material sharedMaterial
		{
			get { return _material; }
			set { _material = value; _ownMaterial = false; }
		}

		/// <summary>
		/// This renderer's own copy of its shared material, made on first read.
		/// </summary>
		public Material material
		{
			get
			{
				if (!_ownMaterial && _material != null) _material = new Material(_material) { name = _material.name + " (Instance)" };
				_ownMaterial = true;
				return _material;
			}
			set { _material = value; _ownMaterial = true; }
		}

		/// <summary>
		/// The world box of the MeshFilter's mesh.
		/// </summary>
		public Bounds bounds
		{
			// Rotation is ignored here: the box is the mesh's local box scaled by lossyScale and
			// moved by position, while Unity's world bounds enclose the rotated mesh. Without a
			// MeshFilter or a mesh this throws.
			get
			{
				var local = GetComponent<MeshFilter>().mesh.bounds;
				var a = transform.position + Vector3.Scale(transform.lossyScale, local.min);
				var b = transform.position + Vector3.Scale(transform.lossyScale, local.max);
				var result = new Bounds();
				result.SetMinMax(new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)),
					new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)));
				return result;
			}
		}

		internal override Component CloneTo(GameObject owner)
		{
			var copy = (Renderer)base.CloneTo(owner);
			copy._ownMaterial = false;
			return copy;
		}
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component { }

	public class PolygonCollider2D : Behaviour
	{
		public Vector2[] points = new Vector2[0];
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Play only sets the flag and plays no clip, so isPlaying turns true even where Unity,
		/// with no clip to play, would leave it false.
		/// </summary>
		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		double _startedAt = double.MinValue;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;

		public void Play() { _startedAt = Engine.time; }

		public bool isPlaying
		{
			get { return clip && Engine.time - _startedAt < clip.length / Mathf.Abs(pitch); }
		}
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}
