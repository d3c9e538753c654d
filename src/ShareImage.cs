/*
 * Captures the screen to a PNG in persistent storage and, outside the editor, passes it to Android
 * with an ACTION_SEND intent. takeScreenShotAndShare starts takeScreenshotAndSave. That coroutine
 * shows the promos object during the capture, saves the file, and then starts shareScreenshot with
 * its path.
 */
using UnityEngine;
using System.Collections;

public class ShareImage : MonoBehaviour {
	
	public GameObject promos;
	#region Public Methods
	
	public void takeScreenShotAndShare() {
		StartCoroutine (takeScreenshotAndSave ());
	}
	
	#endregion Public Methods
	
	#region Functions Private
	
	/// <summary>
	/// Takes the screenshot and save.
	/// </summary>
	/// <returns>The screenshot and save.</returns>
	private IEnumerator takeScreenshotAndSave() {
		string path = string.Empty;
		promos.SetActive (true);
		// ReadPixels must run after rendering finishes, or it would read an incomplete frame.
		yield return new WaitForEndOfFrame ();
		promos.SetActive (true);

		// The texture matches the screen size, so the whole screen is captured from the origin.
		Texture2D screenImage = new Texture2D (Screen.width, Screen.height);
		screenImage.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		screenImage.Apply ();
		promos.SetActive (false);

		byte[] imageBytes = screenImage.EncodeToPNG (); 
		// Destroyed right after encoding, because only the PNG bytes are needed from here on.
		Destroy (screenImage);
		
		// Creates the folder if missing and does nothing if it already exists.
		System.IO.Directory.CreateDirectory (Application.persistentDataPath + "/Renlano");
		
		path = Application.persistentDataPath + "/Renlano/GamePromo.png";
		// Each capture overwrites the same file.
		System.IO.File.WriteAllBytes (path, imageBytes);

		StartCoroutine (shareScreenshot (path));
	}
	
	/// <summary>
	/// Shares the screenshot.
	/// </summary>
	/// <returns>
	/// The screenshot.
	/// </returns>
	/// <param name='destination'>
	/// Destination.
	/// </param>
	private IEnumerator shareScreenshot(string destination) {
		string ShareSubject = "Fire Fighter Hero City Rescue";
		string shareLink="Link: \nhttps://play.google.com/store/apps/details?id=com.example.fire.rescue.operation.apps";
		string textToShare = "Download, play and rate this game.";
		// The Android Java calls run only outside the editor; in the editor this coroutine does
		// nothing.
		if (!Application.isEditor) {
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
			
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), textToShare + shareLink);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), ShareSubject);
			intentObject.Call<AndroidJavaObject> ("setType", "image/png");

			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");

			// Android then picks or asks for the app that receives the image.
			currentActivity.Call ("startActivity", intentObject);
		}
		yield return null;
	}
	
	#endregion Functions Private
}
