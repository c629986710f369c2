/*
 * Hands a share message and an optional image to the native share sheet. iOS goes through a linked
 * native function; Android writes the image to a file in persistent storage and passes its file
 * URI, the current activity and this object's name to a Java share class. Other platforms do
 * nothing. SharingComplete turns a string result into a bool for SharingCompleteCallback, and
 * SharedController returns the first instance whose Awake ran.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.InteropServices;

public class ShareController : MonoBehaviour
{
	public Action<bool> SharingCompleteCallback;
    static ShareController sharedInstance;

	void Awake ()
	{
		if (sharedInstance == null) {
			sharedInstance = this;
		}
	}

	void Start ()
	{

    }

	[DllImport ("__Internal")]
	static extern void showShareView (string gameobjectName, string message, byte[] bytes, int width, int height, string gameObjectName);

	void SharingComplete (string sharingDone)
	{
		// Only the exact string "true" counts as success; any other value, including "True",
		// reports false.
		if (sharingDone.Equals ("true")) {
			if (SharingCompleteCallback != null)
				SharingCompleteCallback (true);
		} else {
			if (SharingCompleteCallback != null)
				SharingCompleteCallback (false);
		}
	}

	public static ShareController SharedController ()
	{
		return sharedInstance;
	}

	public void ShowView (string message, byte[] bytes = null, int width = 0, int height = 0)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			showShareView (gameObject.name, message, bytes, width, height, gameObject.name);
		} else if (Application.platform == RuntimePlatform.Android) {
			string path = Path.Combine (Application.persistentDataPath, "sharingImage.png");
			if (!File.Exists (path)) {
				File.Create (path).Dispose ();
			}
			// A null image is written as an empty file, and an existing file is overwritten.
			File.WriteAllBytes (path, bytes ?? new byte[0]);
			AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + path);
			using (AndroidJavaClass ajc = new AndroidJavaClass ("com.ralvorix.sharelib.ShareController")) {
				AndroidJavaClass jcplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = jcplayer.GetStatic<AndroidJavaObject> ("currentActivity");
				ajc.CallStatic ("Share", message, uriObject, activity, gameObject.name, path);
			}
		}
	}
}
