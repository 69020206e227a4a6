// Stand-in for the Unity engine: audio, textures, the web request, curves and the renderable parts.
// Nothing is heard or drawn: audio keeps its playing state, textures keep their image bytes, WWW does
// a real HTTP GET, AnimationCurve evaluates between its keys, Mesh keeps its arrays.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class AudioClip : Object
	{
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public float time;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; time = 0; }
	}

	public static partial class AudioListener
	{
		public static bool pause;
	}

	public partial class Texture : Object
	{
		public int width;
	}

	public partial class Texture2D : Texture
	{
		byte[] image;
		public Texture2D(int width, int height) { this.width = width; }

		/// <summary>
		/// Keeps a PNG's bytes and reads its size; false for anything else.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			image = data;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			return true;
		}
		/// <summary>
		/// The PNG image this texture holds.
		/// </summary>
		public byte[] EncodeToPNG() => image ?? new byte[0];
	}

	/// <summary>
	/// A real HTTP GET, started at construction; isDone once the answer (or the error) is in.
	/// </summary>
	public partial class WWW : IDisposable
	{
		static HttpClient client;
		static System.Net.IWebProxy clientProxy;
		readonly Task task;
		byte[] data = new byte[0];
		public string url { get; }
		public string error { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			// A handler keeps the proxy of its first request: a new client when HttpClient.DefaultProxy changed.
			if (client == null || clientProxy != HttpClient.DefaultProxy)
			{
				clientProxy = HttpClient.DefaultProxy;
				client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
			}
			var http = client;
			task = Task.Run(async () =>
			{
				try
				{
					using var response = await http.GetAsync(url);
					data = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.GetBaseException().Message;
				}
			});
		}

		internal void Wait() { try { task.Wait(); } catch (AggregateException) { } }
		public byte[] bytes { get { Wait(); return data; } }
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(1, 1) { name = url };
				t.LoadImage(bytes);
				return t;
			}
		}
		public void Dispose() { }
	}

	public partial struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	/// <summary>
	/// Cubic Hermite between keys with their tangents; the end values outside the keys.
	/// </summary>
	public partial class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			if (t >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
			int i = 0;
			while (t > keys[i + 1].time) i++;
			Keyframe a = keys[i], b = keys[i + 1];
			float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
				+ (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, slope), new Keyframe(timeEnd, valueEnd, slope, 0));
		}
	}

	public partial class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public partial class Renderer : Component
	{
		Material own;
		public Material sharedMaterial = new Material();
		/// <summary>
		/// This renderer's own material, copied from the shared one on first use.
		/// </summary>
		public Material material
		{
			get => own ??= new Material { name = sharedMaterial.name, color = sharedMaterial.color, mainTexture = sharedMaterial.mainTexture };
		}
		internal override void ResetEngineState() => own = null;
	}

	public partial class MeshRenderer : Renderer { }

	public enum RenderingPath { UsePlayerSettings, VertexLit, Forward, DeferredLighting }

	public partial class Camera : Behaviour
	{
		public RenderingPath renderingPath;
	}

	public partial class TextMesh : Component
	{
		public string text = "";
	}

	public partial class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public partial class InteractiveCloth : Behaviour
	{
		public Vector3 externalAcceleration;
	}

	public partial class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector4[] tangents = new Vector4[0];
		public int[] triangles = new int[0];
		public int vertexCount => vertices.Length;

		/// <summary>
		/// Nothing here reads a mesh's bounds.
		/// </summary>
		public void RecalculateBounds() { }
		internal Mesh Copy() => new Mesh
		{
			name = name, vertices = (Vector3[])vertices.Clone(), normals = (Vector3[])normals.Clone(), uv = (Vector2[])uv.Clone(),
			tangents = (Vector4[])tangents.Clone(), triangles = (int[])triangles.Clone()
		};
	}

	public partial class MeshFilter : Component
	{
		Mesh own;
		public Mesh sharedMesh;
		/// <summary>
		/// This filter's own mesh, copied from the shared one on first use.
		/// </summary>
		public Mesh mesh
		{
			get => own ??= sharedMesh?.Copy() ?? (sharedMesh = new Mesh());
			set => own = sharedMesh = value;
		}
		internal override void ResetEngineState() => own = null;
	}
}
