using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuBehavior : MonoBehaviour {
	public void onClick(int choice) {
		// Responds to the button choices available in the main menu.

		// 1 : Slide show 2
		// 2 : Slide show 1
		// 3 : Exit Application
		// 4 : Back To Menu
		// Default : Start The Game

		switch(choice) {
			// Any choice other than 1 to 4, including 0, starts the game by loading the setup
			// scene.
			default : 
				SceneManager.LoadScene("SetupGame");
				break;
			case 1 :
				// The numbers are crossed: choice 1 shows slide show 2. The static must be set
				// before the load, because SlideShowContents reads it when the new scene wakes.
				SlideShowContents.slideShowNumber = 2;
				SceneManager.LoadScene("SlideShow");
				break;
			case 2 :
				SlideShowContents.slideShowNumber = 1;
				SceneManager.LoadScene("SlideShow");
				break;
			case 3 :
				Application.Quit();
				break;
			case 4 :
				SceneManager.LoadScene("Menu");
				break;
		}
	}

	public void onClickMenuSetupGame() {
		// Swaps caller 1 and 2 and leaves any other value, such as -1, alone, then returns to the
		// menu.
		if(GameController.TrumpCaller == 1) {
			GameController.TrumpCaller = 2;
		} else if(GameController.TrumpCaller == 2) {
			GameController.TrumpCaller = 1;
		}

		onClick(4);
	}

	public void share235CardGame() {
		// On any other platform this method does nothing.
		if (Application.platform == RuntimePlatform.Android) {
			bool isFailure = false;
			string appPackageName = "com.Talsadex.TwoThreeFive";

			AndroidJavaClass clazz = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject context = clazz.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject manager = context.Call<AndroidJavaObject>("getPackageManager");
			AndroidJavaObject launchIntent = null;

			// A failed lookup, thrown or null (the app is not installed), sends the user to the store
			// page for the same package.
			try {
				launchIntent = manager.Call<AndroidJavaObject>("getLaunchIntentForPackage",appPackageName);
			} catch(System.Exception) {
				isFailure = true;
			}

			if(isFailure || launchIntent == null) {
				Application.OpenURL("market://details?id=com.Talsadex.TwoThreeFive");
			} else {
				context.Call("startActivity",launchIntent);
			}

			// Releases the Java proxies; launchIntent stays null when the lookup threw or found nothing.
			clazz.Dispose();
			context.Dispose();
			manager.Dispose();
			if(launchIntent != null) {
				launchIntent.Dispose();
			}
		}
	}

	public void goolePlay235() {
		Application.OpenURL("market://details?id=com.Talsadex.TwoThreeFive");
	}

	public void otherApps() {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Talsadex%20Software%20Solutions");
	}
}
