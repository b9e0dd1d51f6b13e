/*
 * Captures the current screen to a PNG file in persistent storage and, outside the editor, opens
 * the Android share sheet with that image. A flag stops a second click from starting another
 * capture while one is running.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Share : MonoBehaviour {

	/// <summary>
	/// Set for the whole coroutine so that repeated clicks cannot start overlapping captures.
	/// </summary>
	private bool isProcessing = false;

	void OnClick () {
		if (!isProcessing)
			StartCoroutine (ShareAndroidScreenshot ());
	}

	public IEnumerator ShareAndroidScreenshot() 
	{
		isProcessing = true;
		// ReadPixels must run after rendering has finished, or the frame it reads may be
		// incomplete.
		yield return new WaitForEndOfFrame ();

		// Captures the full screen at its current size, without an alpha channel.
		Texture2D screenTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels (new Rect (0f, 0f, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply ();

		// The file name has one-second resolution, so two shares in the same second write to the
		// same file.
		string savePath = Path.Combine (Application.persistentDataPath, System.DateTime.Now.ToString ("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes (savePath, screenTexture.EncodeToPNG ());
		Destroy (screenTexture);

		// The Android Java bridge is not used in the editor. There the screenshot is only saved.
		if (!Application.isEditor) {
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + savePath);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject> ("setType", "image/png");
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
		}
		isProcessing = false;
	}
}
