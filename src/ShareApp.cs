/*
 * Opens the Android share sheet with a fixed subject and body. It builds an ACTION_SEND intent of
 * type text/plain and starts it from Unity's current activity, then releases every Java proxy it
 * created.
 */
using UnityEngine;

public class ShareApp : MonoBehaviour {
	private string subject = "7-8 Card Game by Talsadex Software Solutions";

	private string body = "The popular childhood card game 7-8 is now available as an app.\nPlay this engaging game against the computer and win as many tricks as possible.\nDownload the app now!\n https://play.google.com/store/apps/details?id=com.Talsadex.SevenEightCardGame";

	public void shareText(){
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");

		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");

		// setAction and putExtra return the Intent itself, hence the object-returning Call; each
		// returned proxy is released at once.
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND")).Dispose();

		intentObject.Call<AndroidJavaObject>("setType", "text/plain").Dispose();

		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject).Dispose();

		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body).Dispose();

		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

		// startActivity is the only call here that returns nothing, so it uses the non-generic
		// Call.
		currentActivity.Call ("startActivity", intentObject);

		// Releases the Java proxies.
		intentClass.Dispose();
		intentObject.Dispose();
		unity.Dispose();
		currentActivity.Dispose();
	}
}
