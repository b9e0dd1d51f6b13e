// Stand-in for Unity's value types and static services: vectors, colours, time, input, PlayerPrefs, Application, Resources and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Value types and static services with fixed or recorded answers in place of a real device.
	/// </summary>
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0f);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this (x, y, 0f)
		{
		}

		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }

		public static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1f, 0f, 0f); } }
		public static Color white { get { return new Color (1f, 1f, 1f); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public static bool operator == (Rect a, Rect b)
		{
			return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		}

		public static bool operator != (Rect a, Rect b)
		{
			return !(a == b);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1024 by 768 here, whereas Unity reports the real screen.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Host.Log.Add ("" + message);
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Host.Errors.Add ("" + message);
			Log ("Error: " + message);
		}
	}

	public static class Application
	{
		public static string persistentDataPath { get; internal set; }
		/// <summary>
		/// This is always false here, even where Unity would report that the code runs in the
		/// editor.
		/// </summary>
		public static bool isEditor { get { return false; } }

		/// <summary>No browser here: the URL is printed and recorded.</summary>
		public static void OpenURL (string url)
		{
			Host.OpenedUrls.Add (url);
			Debug.Log ("OpenURL: " + url);
		}

		public static void Quit ()
		{
			// The flag is only set and frames keep running, whereas Unity ends the player.
			Host.QuitRequested = true;
			Debug.Log ("Application.Quit");
		}
	}

	/// <summary>Kept in a file in Application.persistentDataPath, loaded on first use.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (FilePath))
						foreach (string line in File.ReadAllLines (FilePath))
							values [line.Substring (0, line.IndexOf ('\t'))] = line.Substring (line.IndexOf ('\t') + 1);
				}
				return values;
			}
		}

		internal static void Reset ()
		{
			values = null;
			File.Delete (FilePath);
		}

		public static string GetString (string key)
		{
			string value;
			return Values.TryGetValue (key, out value) ? value : "";
		}

		public static void SetString (string key, string value)
		{
			Values [key] = value;
		}

		public static int GetInt (string key)
		{
			int value;
			return int.TryParse (GetString (key), out value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = "" + value;
		}

		/// <summary>
		/// Values reach the file only through Save, whereas Unity also writes them when the
		/// application quits.
		/// </summary>
		public static void Save ()
		{
			File.WriteAllLines (FilePath, Values.Select (p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll ()
		{
			Values.Clear ();
		}
	}

	/// <summary>The game's assets are not here: every load answers a blank placeholder named by its path.</summary>
	public static class Resources
	{
		public static Object Load (string path)
		{
			return new Texture { name = path };
		}

		public static T Load<T> (string path) where T : Object, new()
		{
			return new T { name = path };
		}

		public static void UnloadUnusedAssets ()
		{
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch> ();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return keysDown.Contains (key);
		}

		internal static void Clear ()
		{
			touches.Clear ();
			keysDown.Clear ();
		}
	}
}
