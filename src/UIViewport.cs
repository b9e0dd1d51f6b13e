using UnityEngine;

/// <summary>
/// Attaching this script to a camera will automatically adjust its rectangle to be in sync with the specified screen region.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Transform position should be used to determine the rectangle of the viewport.
	/// </summary>

	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f; // used to achieve the desired ortho size for this camera
	
	private Camera mCam;

	/// <summary>
	/// Initialize the camera.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if(sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	/// <summary>
	/// Set the camera's rectangle on LateUpdate, in case something was dragged or something.
	/// </summary>

	void LateUpdate ()
	{
		// Without both corners the camera keeps its current rect.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftScreen	= sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightScreen	= sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Normalized viewport rect; screen y grows upward, so the bottom edge comes from
			// bottomRight. Example: a 1000x800 screen, topLeft at (100,600) and bottomRight at
			// (500,200) gives (0.1, 0.25, 0.4, 0.5).
			Rect targ = new Rect(
					topLeftScreen.x / Screen.width, 
					bottomRightScreen.y / Screen.height,
					(bottomRightScreen.x - topLeftScreen.x) / Screen.width,
					(topLeftScreen.y - bottomRightScreen.y) / Screen.height);
			// Ortho size follows the region's share of screen height, e.g. fullSize 1 at height
			// 0.5 gives 0.5.
			float orthoSize = fullSize * targ.height;

			if (targ != mCam.rect) mCam.rect = targ;
			if (mCam.orthographicSize != orthoSize) mCam.orthographicSize = orthoSize;
		}
	}
}
