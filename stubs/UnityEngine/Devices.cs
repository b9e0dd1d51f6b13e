// Stand-in for Unity's built-in components and devices: colliders, bodies, cameras, particles, animation, audio, textures and the Android Java bridge; nothing is drawn or heard, what plays or is called is printed and recorded.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual bool Overlaps (Collider other)
		{
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Overlaps (Collider other)
		{
			BoxCollider box = other as BoxCollider;
			if (box == null)
				return false;
			Vector3 a = Center (), b = box.Center (), ha = HalfSize (), hb = box.HalfSize ();
			return Math.Abs (a.x - b.x) < ha.x + hb.x && Math.Abs (a.y - b.y) < ha.y + hb.y && Math.Abs (a.z - b.z) < ha.z + hb.z;
		}

		Vector3 Center ()
		{
			return transform.position + Vector3.Scale (transform.lossyScale, center);
		}

		Vector3 HalfSize ()
		{
			Vector3 s = Vector3.Scale (transform.lossyScale, size);
			return new Vector3 (Math.Abs (s.x) / 2f, Math.Abs (s.y) / 2f, Math.Abs (s.z) / 2f);
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity;
		public Vector3 velocity;
	}

	/// <summary>An orthographic camera: screen points map to the world through its rect and orthographicSize.</summary>
	public class Camera : Behaviour
	{
		public Rect rect = new Rect (0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go == null ? null : go.camera;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width * rect.width / (Screen.height * rect.height); } }

		/// <summary>
		/// Ignores rotation and has no perspective; Unity maps through the camera's full view and
		/// projection.
		/// </summary>
		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			float vx = (p.x - c.x) / (2f * HalfWidth) + 0.5f;
			float vy = (p.y - c.y) / (2f * orthographicSize) + 0.5f;
			return new Vector3 ((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			float vx = (p.x / Screen.width - rect.x) / rect.width;
			float vy = (p.y / Screen.height - rect.y) / rect.height;
			return new Vector3 (c.x + (vx - 0.5f) * 2f * HalfWidth, c.y + (vy - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Always returns true, and isPlaying never clears; Unity returns false without a default
		/// clip and clears isPlaying when the clip ends.
		/// </summary>
		public bool Play ()
		{
			isPlaying = true;
			Debug.Log ("Animation: " + name);
			return true;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop even for a clip that is not looped, where Unity clears
		/// it once the clip ends.
		/// </summary>
		public void Play ()
		{
			isPlaying = true;
			Host.Played.Add (clip.name);
			Debug.Log ("Sound: " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot (AudioClip oneShot)
		{
			Host.Played.Add (oneShot.name);
			Debug.Log ("Sound: " + oneShot.name);
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Texture : Object
	{
	}

	public enum TextureFormat
	{
		RGB24 = 3
	}

	/// <summary>RGB pixels; the screen is blank, so what is read from it is black.</summary>
	public class Texture2D : Texture
	{
		int width, height;
		byte[] pixels;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>
		/// source, destX and destY are ignored and every pixel is zeroed, where Unity copies just
		/// that screen rectangle to that spot.
		/// </summary>
		public void ReadPixels (Rect source, int destX, int destY)
		{
			Array.Clear (pixels, 0, pixels.Length);
		}

		public void Apply ()
		{
		}

		public byte[] EncodeToPNG ()
		{
			MemoryStream raw = new MemoryStream ();
			using (ZLibStream z = new ZLibStream (raw, CompressionLevel.Optimal, true))
				for (int y = height - 1; y >= 0; y--) {
					z.WriteByte (0);
					z.Write (pixels, y * width * 3, width * 3);
				}
			MemoryStream png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian (header, 0, (uint)width);
			BigEndian (header, 4, (uint)height);
			header [8] = 8;
			header [9] = 2;
			Chunk (png, "IHDR", header);
			Chunk (png, "IDAT", raw.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}

		static void BigEndian (byte[] buffer, int offset, uint value)
		{
			for (int i = 0; i < 4; i++)
				buffer [offset + i] = (byte)(value >> (24 - 8 * i));
		}

		static void Chunk (Stream png, string type, byte[] data)
		{
			byte[] head = new byte[4];
			BigEndian (head, 0, (uint)data.Length);
			byte[] body = System.Text.Encoding.ASCII.GetBytes (type).Concat (data).ToArray ();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			BigEndian (tail, 0, ~crc);
			png.Write (head, 0, 4);
			png.Write (body, 0, body.Length);
			png.Write (tail, 0, 4);
		}
	}

	/// <summary>The phone's Java bridge: each call is printed and recorded; an object result is a new bridge object named by the call.</summary>
	public class AndroidJavaObject
	{
		protected string label;

		public AndroidJavaObject (string className, params object[] args)
		{
			label = Record ("new " + className, args);
		}

		protected AndroidJavaObject ()
		{
		}

		protected static string Record (string call, object[] args)
		{
			string text = call + "(" + string.Join (", ", args) + ")";
			Host.JavaCalls.Add (text);
			Debug.Log ("Java: " + text);
			return text;
		}

		/// <summary>
		/// A string result is the recorded call text, not a value from Java; any other T is given a
		/// new bridge object labelled with that text.
		/// </summary>
		protected static T Result<T> (string text)
		{
			if (typeof(T) == typeof(string))
				return (T)(object)text;
			return (T)(object)new AndroidJavaObject { label = text };
		}

		public T Call<T> (string methodName, params object[] args)
		{
			return Result<T> (Record (label + "." + methodName, args));
		}

		public void Call (string methodName, params object[] args)
		{
			Record (label + "." + methodName, args);
		}

		public override string ToString ()
		{
			return label;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className)
		{
			label = className;
		}

		public T CallStatic<T> (string methodName, params object[] args)
		{
			return Result<T> (Record (label + "." + methodName, args));
		}

		public T GetStatic<T> (string fieldName)
		{
			return Result<T> (Record (label + "." + fieldName, new object[0]).TrimEnd ('(', ')'));
		}
	}
}
