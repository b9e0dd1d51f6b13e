// Stand-in for the Unity player loop: lifecycle, Instantiate and Destroy, Invoke, coroutines, messages and trigger physics, plus a host API (not Unity's) for the start example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeat;
			public long order;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public bool endOfFrame;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static long invokeOrder;
		static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>> ();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static Dictionary<string, Type> types = new Dictionary<string, Type> ();

		/// <summary>Everything printed through Debug.Log and print.</summary>
		public static readonly List<string> Log = new List<string> ();
		/// <summary>Errors logged, and exceptions thrown by game code, which the loop logs and survives as Unity does.</summary>
		public static readonly List<string> Errors = new List<string> ();
		public static readonly List<string> OpenedUrls = new List<string> ();
		/// <summary>Each clip started, by name.</summary>
		public static readonly List<string> Played = new List<string> ();
		/// <summary>Each call made through the Android Java bridge.</summary>
		public static readonly List<string> JavaCalls = new List<string> ();
		public static bool QuitRequested;

		/// <summary>Starts an empty scene, with fresh PlayerPrefs kept in dataPath.</summary>
		public static void Reset (string dataPath)
		{
			foreach (GameObject go in objects.ToArray ())
				MarkDestroyed (go);
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			pendingDestroy.Clear ();
			contacts.Clear ();
			Log.Clear ();
			Errors.Clear ();
			OpenedUrls.Clear ();
			Played.Clear ();
			JavaCalls.Clear ();
			QuitRequested = false;
			Time.time = Time.unscaledTime = 0f;
			Time.timeScale = 1f;
			Directory.CreateDirectory (dataPath);
			Application.persistentDataPath = dataPath;
			PlayerPrefs.Reset ();
			Input.Clear ();
		}

		/// <summary>Runs one frame of FrameTime seconds.</summary>
		public static void Step ()
		{
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.unscaledTime += Time.unscaledDeltaTime;
			Time.time += Time.deltaTime;
			// Physics runs exactly once per frame here and FixedUpdate is never called, whereas
			// Unity may run zero or several fixed steps per frame and calls FixedUpdate on each.
			if (Time.timeScale > 0f)
				StepPhysics ();
			List<MonoBehaviour> all = Behaviours ();
			foreach (MonoBehaviour b in all)
				if (Live (b) && !b.started) {
					b.started = true;
					Call (b, "Start");
				}
			foreach (MonoBehaviour b in all)
				if (Live (b) && b.started)
					Call (b, "Update");
			RunInvokes ();
			foreach (Routine r in routines.ToArray ())
				if (!r.endOfFrame)
					Resume (r);
			foreach (MonoBehaviour b in all)
				if (Live (b) && b.started)
					Call (b, "LateUpdate");
			foreach (Routine r in routines.ToArray ())
				if (r.endOfFrame)
					Resume (r);
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray ())
				if (d.Value <= Time.time) {
					pendingDestroy.Remove (d);
					DestroyNow (d.Key);
				}
			Input.Clear ();
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / FrameTime); i > 0; i--)
				Step ();
		}

		/// <summary>Touches a screen point; the touch lasts until the end of the next frame.</summary>
		public static void Touch (Vector2 point)
		{
			Input.touches.Add (new Touch { position = point });
		}

		/// <summary>Holds a key down for the next frame.</summary>
		public static void PressKey (KeyCode key)
		{
			Input.keysDown.Add (key);
		}

		static bool Live (MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour> ();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						all.Add ((MonoBehaviour)c);
			return all;
		}

		internal static IEnumerable<GameObject> Tree (GameObject root, bool includeInactive)
		{
			if (!includeInactive && !root.activeInHierarchy)
				yield break;
			yield return root;
			foreach (Transform child in root.transform.children.ToArray ())
				if (includeInactive || child.gameObject.activeSelf)
					foreach (GameObject go in Tree (child.gameObject, includeInactive))
						yield return go;
		}

		#region Lifecycle and messages

		internal static void Activate (MonoBehaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				Call (b, "OnEnable");
		}

		internal static void ChangeActive (GameObject root, bool nowActive)
		{
			foreach (GameObject go in Chain (root).ToArray ())
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour && !c.destroyed) {
						MonoBehaviour b = (MonoBehaviour)c;
						if (nowActive)
							Activate (b);
						else {
							routines.RemoveAll (r => r.owner == (object)b);
							if (b.enabled)
								Call (b, "OnDisable");
						}
					}
		}

		/// <summary>The object and the descendants whose own active flags are set: the ones whose state follows it.</summary>
		static IEnumerable<GameObject> Chain (GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					foreach (GameObject go in Chain (child.gameObject))
						yield return go;
		}

		static MethodInfo Find (Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue ((type, name), out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
			methods [(type, name)] = found;
			return found;
		}

		internal static bool Call (MonoBehaviour b, string name)
		{
			return Call (b, name, null);
		}

		static bool Call (MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Find (b.GetType (), name);
			if (m == null)
				return false;
			try {
				object result = m.Invoke (b, m.GetParameters ().Length == 0 ? null : new object[] { value });
				if (result is IEnumerator)
					b.StartCoroutine ((IEnumerator)result);
			} catch (TargetInvocationException e) {
				Debug.LogError (b.GetType ().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		internal static void Send (GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			int receivers = 0;
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour && !c.destroyed && Call ((MonoBehaviour)c, name, value))
						receivers++;
			if (receivers == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + name + " has no receiver!");
		}

		#endregion

		#region Invoke and coroutines

		static void RunInvokes ()
		{
			while (true) {
				Invocation next = invokes.Where (i => i.time <= Time.time).OrderBy (i => i.time).ThenBy (i => i.order).FirstOrDefault ();
				if (next == null)
					return;
				if (next.repeat > 0f) {
					next.time += next.repeat;
					next.order = invokeOrder++;
				} else
					invokes.Remove (next);
				Call (next.target, next.method);
			}
		}

		internal static bool Advance (Routine r)
		{
			bool more;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				Debug.LogError ("Coroutine: " + e);
				return false;
			}
			// Any yielded value other than WaitForEndOfFrame resumes the routine on the next
			// frame, including a Coroutine from StartCoroutine, which in Unity would make the
			// caller wait until the nested coroutine finishes.
			r.endOfFrame = more && r.body.Current is WaitForEndOfFrame;
			return more;
		}

		static void Resume (Routine r)
		{
			if (!routines.Contains (r))
				return;
			if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || !Advance (r))
				routines.Remove (r);
		}

		#endregion

		#region Instantiate and Destroy

		internal static Type FindType (string name)
		{
			Type t;
			if (!types.TryGetValue (name, out t)) {
				t = AppDomain.CurrentDomain.GetAssemblies ().SelectMany (a => a.GetTypes ())
					.First (x => x.Name == name && typeof(Component).IsAssignableFrom (x));
				types [name] = t;
			}
			return t;
		}

		/// <summary>
		/// Only public, non-readonly fields count here, so private fields marked for serialization
		/// are neither copied by Instantiate nor given empty defaults, unlike in Unity.
		/// </summary>
		static IEnumerable<FieldInfo> SerializedFields (Type type)
		{
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly)
						yield return f;
		}

		/// <summary>Gives null public strings, arrays and lists empty values, as Unity's serializer does.</summary>
		internal static void SerializerDefaults (Component c)
		{
			foreach (FieldInfo f in SerializedFields (c.GetType ()))
				if (f.GetValue (c) == null) {
					if (f.FieldType == typeof(string))
						f.SetValue (c, "");
					else if (f.FieldType.IsArray)
						f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition () == typeof(List<>))
						f.SetValue (c, Activator.CreateInstance (f.FieldType));
				}
		}

		/// <summary>Deep-copies the hierarchy and points references inside it at the copies.</summary>
		internal static Object Clone (Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree (source, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToArray ())
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo f in SerializedFields (pair.Key.GetType ()))
						f.SetValue (pair.Value, MapValue (f.GetValue (pair.Key), map));
			root.name = source.name + "(Clone)";
			foreach (GameObject go in Tree (root, true)) {
				go.registered = true;
				objects.Add (go);
			}
			if (root.activeInHierarchy)
				ChangeActive (root, true);
			return (Object)map [original];
		}

		static GameObject CopyTree (GameObject source, GameObject parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject (source.name, false);
			go.tag = source.tag;
			if (!source.activeSelf)
				go.SetActive (false);
			Transform from = source.transform, to = go.transform;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.localEulerAngles = from.localEulerAngles;
			if (parent != null)
				to.SetParentKeepLocal (parent.transform);
			map [source] = go;
			map [from] = to;
			foreach (Component c in source.components.Skip (1))
				if (!c.destroyed) {
					Component copy = (Component)Activator.CreateInstance (c.GetType ());
					if (c is Behaviour)
						((Behaviour)copy).SetEnabledSilently (((Behaviour)c).enabled);
					go.Attach (copy);
					map [c] = copy;
				}
			foreach (Transform child in from.children)
				CopyTree (child.gameObject, go, map);
			return go;
		}

		static object MapValue (object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value is Object)
				return map.TryGetValue (value, out mapped) ? mapped : value;
			if (value is Array) {
				Array source = (Array)value;
				Array copy = Array.CreateInstance (value.GetType ().GetElementType (), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue (MapValue (source.GetValue (i), map), i);
				return copy;
			}
			if (value is IList && value.GetType ().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in (IList)value)
					copy.Add (MapValue (item, map));
				return copy;
			}
			return value;
		}

		internal static void Destroy (Object obj, float delay)
		{
			if (obj != null)
				pendingDestroy.Add (new KeyValuePair<Object, float> (obj, Time.time + delay));
		}

		static void DestroyNow (Object obj)
		{
			if (obj == null)
				return;
			if (obj is Component) {
				Component c = (Component)obj;
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && c.gameObject.activeInHierarchy)
					Call ((MonoBehaviour)c, "OnDisable");
				c.gameObject.components.Remove (c);
				Forget (c);
				return;
			}
			if (!(obj is GameObject)) {
				// An asset, such as a texture: freed.
				obj.destroyed = true;
				return;
			}
			GameObject root = (GameObject)obj;
			if (root.activeInHierarchy)
				ChangeActive (root, false);
			foreach (GameObject go in Tree (root, true).ToArray ())
				MarkDestroyed (go);
			if (root.transform.parent != null)
				root.transform.parent.children.Remove (root.transform);
		}

		static void MarkDestroyed (GameObject go)
		{
			go.destroyed = true;
			objects.Remove (go);
			foreach (Component c in go.components)
				Forget (c);
		}

		static void Forget (Component c)
		{
			c.destroyed = true;
			invokes.RemoveAll (i => i.target == (object)c);
			routines.RemoveAll (r => r.owner == (object)c);
		}

		#endregion

		#region Physics

		/// <summary>One fixed step: gravity, then trigger messages for every two enabled colliders whose world boxes overlap.</summary>
		static void StepPhysics ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				Rigidbody body = go.GetComponent<Rigidbody> ();
				// Only bodies that use gravity are moved by their velocity here, whereas Unity
				// also moves a body with gravity turned off.
				if (body != null && body.useGravity && go.activeInHierarchy) {
					body.velocity.y -= 9.81f * FrameTime;
					go.transform.position += body.velocity * FrameTime;
				}
			}
			List<Collider> colliders = new List<Collider> ();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					colliders.AddRange (go.GetComponents<Collider> ().Where (c => c.enabled));
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (!Related (colliders [i].transform, colliders [j].transform) && colliders [i].Overlaps (colliders [j]))
						now.Add ((colliders [i], colliders [j]));
			foreach ((Collider a, Collider b) in now)
				if (Touching (a, b))
					Trigger (a, b, contacts.Contains ((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider a, Collider b) in contacts)
				if (!now.Contains ((a, b)) && Touching (a, b))
					Trigger (a, b, "OnTriggerExit");
			contacts = now;
		}

		static bool Related (Transform a, Transform b)
		{
			for (Transform t = a; t != null; t = t.parent)
				if (t == b)
					return true;
			for (Transform t = b; t != null; t = t.parent)
				if (t == a)
					return true;
			return false;
		}

		static bool Touching (Collider a, Collider b)
		{
			return a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy;
		}

		static void Trigger (Collider a, Collider b, string message)
		{
			foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour> ())
				Call (m, message, b);
			foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour> ())
				Call (m, message, a);
		}

		#endregion
	}
}
