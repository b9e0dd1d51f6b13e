// Stand-in for Unity's object model: objects, game objects, components and behaviours, with Unity's null for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model: a destroyed Object compares equal to null, and a GameObject
	/// holds its components in a list whose first entry is always its Transform. Only registered
	/// GameObjects pass activation, enable and component changes on to Host, so copies built during
	/// Instantiate stay silent until they are registered.
	/// </summary>
	public class Object
	{
		private string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object obj)
		{
			return obj != null;
		}

		public override string ToString ()
		{
			return name;
		}

		public static Object Instantiate (Object original)
		{
			return Host.Clone (original);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Host.Clone (original);
			(copy is Component ? ((Component)copy).gameObject : (GameObject)copy).transform.position = position;
			return copy;
		}

		public static void Destroy (Object obj)
		{
			Host.Destroy (obj, 0f);
		}

		public static void Destroy (Object obj, float t)
		{
			Host.Destroy (obj, t);
		}

		public static void DontDestroyOnLoad (Object target)
		{
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in Host.objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T && !c.destroyed)
							return (T)(Object)c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool registered;
		private bool active = true;
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool register)
		{
			this.name = name;
			Attach (new Transform ());
			if (register) {
				registered = true;
				Host.objects.Add (this);
			}
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter> (); } }

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			bool before = activeInHierarchy;
			active = value;
			if (registered && before != activeInHierarchy)
				Host.ChangeActive (this, value);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (string className)
		{
			return AddComponent (Host.FindType (className));
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			Host.SerializerDefaults (c);
			Attach (c);
			if (registered && activeInHierarchy && c is MonoBehaviour)
				Host.Activate ((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return c as T;
			return null;
		}

		public T[] GetComponents<T> () where T : class
		{
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					found.Add (c as T);
			return found.ToArray ();
		}

		public T[] GetComponentsInChildren<T> () where T : class
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in Host.Tree (this, false))
				found.AddRange (go.GetComponents<T> ());
			return found.ToArray ();
		}

		public void SendMessage (string methodName)
		{
			Host.Send (this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage (string methodName, object value)
		{
			Host.Send (this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			Host.Send (this, methodName, null, false, options);
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			Host.Send (this, methodName, value, true, options);
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject go in Host.objects)
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindWithTag (string tag)
		{
			return FindGameObjectWithTag (tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> () where T : class
		{
			return gameObject.GetComponents<T> ();
		}

		public T[] GetComponentsInChildren<T> () where T : class
		{
			return gameObject.GetComponentsInChildren<T> ();
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			gameObject.SendMessage (methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour && gameObject != null && gameObject.registered && gameObject.activeInHierarchy && !destroyed)
					Host.Call ((MonoBehaviour)this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal void SetEnabledSilently (bool value)
		{
			isEnabled = value;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Host.invokes.Add (new Host.Invocation { target = this, method = methodName, time = Time.time + time, repeat = -1f, order = Host.invokeOrder++ });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.invokes.Add (new Host.Invocation { target = this, method = methodName, time = Time.time + time, repeat = repeatRate, order = Host.invokeOrder++ });
		}

		public void CancelInvoke ()
		{
			Host.invokes.RemoveAll (i => i.target == (object)this);
		}

		public void CancelInvoke (string methodName)
		{
			Host.invokes.RemoveAll (i => i.target == (object)this && i.method == methodName);
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Host.Routine r = new Host.Routine { owner = this, body = routine };
			if (Host.Advance (r))
				Host.routines.Add (r);
			return new Coroutine ();
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public sealed class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale (parentTransform.lossyScale, localPosition); }
			set {
				if (parentTransform == null) {
					localPosition = value;
				} else {
					Vector3 s = parentTransform.lossyScale;
					Vector3 d = value - parentTransform.position;
					localPosition = new Vector3 (d.x / s.x, d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
				}
			}
		}

		internal void SetParentKeepLocal (Transform value)
		{
			parentTransform = value;
			if (value != null)
				value.children.Add (this);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type argument is ignored, so AddComponent adds no required component here, unlike
		/// Unity.
		/// </summary>
		public RequireComponent (Type requiredComponent)
		{
		}
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
