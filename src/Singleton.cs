using UnityEngine;

/// <summary>
/// Instance is the live T of the scene; when there is none, a GameObject with a T is made.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T> ();
				if (instance == null)
					instance = new GameObject (typeof(T).Name).AddComponent<T> ();
			}
			return instance;
		}
	}
}
