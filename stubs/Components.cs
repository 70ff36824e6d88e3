// Stand-in for the Unity 3.x engine (UnityEngine.dll): the built-in components and assets the
// scripts use. Nothing is drawn or heard: each keeps the values that the scripts set and read,
// and time-based state (animation, sound) runs on the stand-in's clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public int cullingMask = -1;
		public Color backgroundColor;
		public RenderTexture targetTexture;

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.scene)
				{
					Camera c = go.camera;
					if (go.active && go.tag == "MainCamera" && c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1) * position.z;
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}

		// The renderer is not rebuilt: rendering fills the target with the background colour.
		public void Render()
		{
			if (targetTexture != null) Array.Fill(targetTexture.pixels, backgroundColor);
		}
	}

	// A collider is the box of its object's world position and scale.
	public class Collider : Component
	{
		public bool isTrigger;

		internal Vector3 min { get { return transform.position - Extents(); } }
		internal Vector3 max { get { return transform.position + Extents(); } }

		Vector3 Extents()
		{
			Vector3 s = transform.lossyScale;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a = min, b = max, c = other.min, d = other.max;
			return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
		}
	}

	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Below = 4
	}

	public class CharacterController : Collider
	{
		// Moves, and stops on top of a non-trigger collider that the move would sink into.
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			// Unlike Unity's controller, which also blocks sideways and upward moves and reports
			// Sides and Above, this stub only handles landing on top of the first collider it
			// meets.
			foreach (Collider other in Engine.Colliders())
			{
				if (other == this || other.isTrigger || !Overlaps(other)) continue;
				if (min.y - motion.y < other.max.y - 1e-4f) continue;
				Vector3 p = transform.position;
				p.y += other.max.y - min.y;
				transform.position = p;
				return CollisionFlags.Below;
			}
			return CollisionFlags.None;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		// A mass of 1: the force adds to the velocity over one step.
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float time;
		public float length;
		internal bool playing;
		internal AnimationClip clip;
	}

	public class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string lastPlayed;
		public AnimationClip clip;
		public bool playAutomatically = true;
		internal bool autoPlayed;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return states.TryGetValue(name, out state) ? state : null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { length = clip.length, clip = clip };
		}

		public bool Play(string animation)
		{
			// Other states that are playing keep running in this stub, whereas Unity's Play stops
			// the other animations in the same layer by default.
			AnimationState state = this[animation];
			if (state == null) return false;
			state.playing = true;
			state.time = 0;
			lastPlayed = animation;
			return true;
		}

		public bool IsPlaying(string name)
		{
			return this[name] != null && this[name].playing;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool playOnAwake = true;
		public AudioClip lastPlayed;
		AudioClip playing;
		float playedAt;

		public bool isPlaying
		{
			get { return playing != null && (loop || Time.time < playedAt + playing.length); }
		}

		public void Play()
		{
			playedAt = Time.time;
			playing = lastPlayed = clip;
		}

		public void Stop()
		{
			playing = null;
		}

		public void PlayOneShot(AudioClip clip)
		{
			lastPlayed = clip;
		}
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			// Any name gives a shader in this stub, unlike Unity, whose Shader.Find gives null for
			// a shader it cannot find.
			if (!shaders.ContainsKey(name)) shaders[name] = new Shader { name = name };
			return shaders[name];
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;

		public Material(Shader shader)
		{
			this.shader = shader;
		}
	}

	public class Texture : Object
	{
	}

	public enum TextureFormat
	{
		RGB24 = 3
	}

	public class RenderTexture : Texture
	{
		internal int width;
		internal int height;
		internal Color[] pixels;

		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
	}

	public class Texture2D : Texture
	{
		int width;
		int height;
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			// The format and mipmap arguments are ignored and pixels stay Color values, where
			// Unity stores the texture in the format it is given.
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture rt = RenderTexture.active;
			for (int y = 0; y < source.height; y++)
				for (int x = 0; x < source.width; x++)
					pixels[(destY + y) * width + destX + x] = rt.pixels[((int)source.y + y) * rt.width + (int)source.x + x];
		}

		// An RGB PNG, rows from the top as the format wants them (the texture's rows run upward).
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color c = pixels[y * width + x];
						z.WriteByte(Byte(c.r));
						z.WriteByte(Byte(c.g));
						z.WriteByte(Byte(c.b));
					}
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte Byte(float f)
		{
			return (byte)Math.Round(Mathf.Clamp(f, 0, 1) * 255);
		}

		static void BigEndian(byte[] buffer, int offset, int value)
		{
			for (int i = 0; i < 4; i++) buffer[offset + i] = (byte)(value >> (24 - 8 * i));
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 12];
			BigEndian(chunk, 0, data.Length);
			for (int i = 0; i < 4; i++) chunk[4 + i] = (byte)type[i];
			data.CopyTo(chunk, 8);
			uint crc = 0xffffffff;
			for (int i = 4; i < data.Length + 8; i++)
			{
				crc ^= chunk[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(chunk, data.Length + 8, (int)~crc);
			png.Write(chunk, 0, chunk.Length);
		}
	}

	public class Renderer : Component
	{
		public bool castShadows = true;
		public bool receiveShadows = true;
		Material[] own;

		// The renderer's own material instance, made on first use.
		public Material material
		{
			get { return materials[0]; }
			set { own = new Material[] { value }; }
		}

		public Material[] materials
		{
			get
			{
				if (own == null) own = new Material[] { new Material(Shader.Find("Diffuse")) };
				return own;
			}
			set { own = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}

		// Nothing is drawn, so there are no normals or bounds to keep.
		public void RecalculateNormals()
		{
		}

		public void RecalculateBounds()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class GUITexture : Behaviour
	{
		public Color color;
		public Texture texture;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[5];
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
		public static Color ambientLight;
		public static float haloStrength;
		public static float flareStrength;
	}
}
