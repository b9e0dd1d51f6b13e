using UnityEngine;

/// <summary>
/// Destroys its object once enabled, after delay seconds, so a sorted item can fly into its basket first.
/// </summary>
public class DestroyGameObject : MonoBehaviour
{
	public float delay = 1f;

	void OnEnable ()
	{
		Destroy (gameObject, delay);
	}
}
