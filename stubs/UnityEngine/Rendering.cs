// Stand-in for the Unity engine (not Unity's code): cameras, renderers, materials, text, sound, GUI
// buttons and gizmos. Nothing is drawn: cameras only project points and count renders.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public RenderTexture targetTexture;
		public int renderCount;

		/// <summary>
		/// The active camera on the object named "Main Camera".
		/// </summary>
		public static Camera main
		{
			get
			{
				// Looked up by object name here, while Unity finds the main camera by its
				// MainCamera tag.
				GameObject go = GameObject.Find("Main Camera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		private float aspect { get { return (float)Screen.width / Screen.height; } }

		private float halfHeight(float depth)
		{
			return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.PI / 360f);
		}

		/// <summary>
		/// z of the point is the distance in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = halfHeight(p.z);
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = halfHeight(local.z);
			return new Vector3((local.x / (h * aspect) + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return orthographic ? new Ray(near, transform.forward) : new Ray(transform.position, near - transform.position);
		}

		public void Render()
		{
			renderCount++;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) : base(width, height) { }

		public void Create() { }
		public void Release() { }
		public void DiscardContents() { }
	}

	public class Texture : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height) { }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Texture mainTexture;

		public Material(string name)
		{
			this.name = name;
		}

		public void SetFloat(string property, float value) { floats[property] = value; }

		public float GetFloat(string property)
		{
			float v;
			return floats.TryGetValue(property, out v) ? v : 0;
		}
	}

	/// <summary>
	/// Its bounds are the object's lossy scale, as a box at its position.
	/// </summary>
	public class Renderer : Component
	{
		public Material[] materials = { new Material("Default") };

		/// <summary>
		/// Unity's material getter gives the renderer its own copy of the material. Here material
		/// and sharedMaterial are the same object, so a change through either one reaches every
		/// user of that material.
		/// </summary>
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		public Material sharedMaterial { get { return materials[0]; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class GUISkin : Object { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			Debug.Log("Play " + (clip == null ? "null" : clip.name));
		}

		public void Pause()
		{
			Debug.Log("Pause " + (clip == null ? "null" : clip.name));
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			// No sound is played. The log line is what tests match, such as "PlayOneShot jumpSound
			// 0.8".
			Debug.Log("PlayOneShot " + (clip == null ? "null" : clip.name) + " " + volumeScale);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// Buttons stack in rows of an area; a button is pressed when the left button is released
	/// over it.
	/// </summary>
	public static class GUILayout
	{
		public const float ROW_HEIGHT = 24;
		private static Rect area;
		private static int row;

		public static void BeginArea(Rect screenRect)
		{
			area = screenRect;
			row = 0;
		}

		public static void EndArea() { }

		public static bool Button(string text)
		{
			float top = area.y + ROW_HEIGHT * row++;
			float guiY = Screen.height - Input.mousePosition.y;
			return Input.GetMouseButtonUp(0) && Input.mousePosition.x >= area.x && Input.mousePosition.x <= area.x + area.width && guiY >= top && guiY < top + ROW_HEIGHT;
		}
	}

	/// <summary>
	/// Lines drawn in the frame's OnDrawGizmos are recorded in lines.
	/// </summary>
	public static class Gizmos
	{
		public static readonly List<KeyValuePair<Color, Vector3[]>> lines = new List<KeyValuePair<Color, Vector3[]>>();
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			lines.Add(new KeyValuePair<Color, Vector3[]>(color, new[] { from, to }));
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame { }

	/// <summary>
	/// Writes blank PNG images, since nothing is rendered.
	/// </summary>
	internal static class Png
	{
		internal static byte[] blank(int width, int height)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			writeInt(header, 0, width);
			writeInt(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			chunk(png, "IHDR", header);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal))
				z.Write(new byte[(width * 3 + 1) * height], 0, (width * 3 + 1) * height);
			chunk(png, "IDAT", pixels.ToArray());
			chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void writeInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		private static void chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[data.Length + 12];
			writeInt(b, 0, data.Length);
			for (int i = 0; i < 4; i++)
				b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
					crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			writeInt(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}
	}
}
