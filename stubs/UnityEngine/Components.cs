// Stand-in for the Unity engine, written for this project; not Unity's code.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Renders nothing; keeps its settings.
	/// </summary>
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;

		// The first active, enabled camera tagged "MainCamera", else the first active, enabled one.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.isActiveAndEnabled && c.tag == "MainCamera")
					{
						return c;
					}
					first = first ?? (c.isActiveAndEnabled ? c : null);
				}
				return first;
			}
		}
	}

	/// <summary>
	/// Plays no clips and fires no events: it keeps its parameters and the last state asked for.
	/// A trigger reads back true through GetBool until it is reset.
	/// </summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		public float speed = 1f;
		public string playedState; // stand-in only

		public void SetFloat(string name, float value) => parameters[name] = value;
		public float GetFloat(string name) => parameters.TryGetValue(name, out float v) ? v : 0f;
		public void SetBool(string name, bool value) => parameters[name] = value ? 1f : 0f;
		public bool GetBool(string name) => GetFloat(name) != 0f;
		public void SetTrigger(string name) => SetBool(name, true);
		public void Play(string stateName) => playedState = stateName;
		public void StopPlayback()
		{
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	/// <summary>
	/// Makes no sound; keeps whether it plays.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool loop;
		bool paused;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			paused = false;
		}

		public void Stop() => isPlaying = paused = false;

		public void Pause()
		{
			paused |= isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying |= paused;
			paused = false;
		}
	}

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;

		public Material(string name = "") // stand-in only: Unity makes one from a shader
		{
			this.name = name;
		}
	}

	public enum TextureFormat
	{
		RGB24 = 3, RGBA32 = 4, ARGB32 = 5
	}

	public class Texture : Object
	{
		public int width, height;
	}

	/// <summary>
	/// Holds its size only: its pixels are blank.
	/// </summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
		{
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		// A valid PNG of the texture's size: 8-bit RGB, blank rows.
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream(), pixels = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				z.Write(new byte[height * (1 + 3 * width)]);
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 12];
			BinaryPrimitives.WriteInt32BigEndian(chunk, data.Length);
			Encoding.ASCII.GetBytes(type).CopyTo(chunk, 4);
			data.CopyTo(chunk, 8);
			// CRC-32 of the type and data.
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < chunk.Length - 4; i++)
			{
				crc ^= chunk[i];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc >> 1) ^ (0xEDB88320 & (0u - (crc & 1)));
				}
			}
			BinaryPrimitives.WriteUInt32BigEndian(chunk.AsSpan(chunk.Length - 4), ~crc);
			png.Write(chunk);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
	}

	/// <summary>
	/// Draws nothing.
	/// </summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	public static class Application
	{
		public static string lastOpenedURL; // stand-in only

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}
	}
}
