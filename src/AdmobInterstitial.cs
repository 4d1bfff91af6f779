/*
 * Shows a full-screen interstitial ad through the Google Mobile Ads library. Start builds the
 * shared ad request, creates the interstitial for the configured unit and starts loading it.
 * showAd later displays the ad only once loading has finished.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobInterstitial : MonoBehaviour
{
	private static bool inProduction = true;
	private static string advertisingID =
		"ca-app-pub-0000000000000000/0000000000";

    static bool initialized;
    /// <summary>
    /// Static, so every instance loads with the same request. When inProduction is false, the
    /// request also registers test devices.
    /// </summary>
    static AdRequest request;
    InterstitialAd ad;

    bool shown;

    static void createAdRequest ()
    {
        if (!inProduction)
        {
            request = new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")             // My Computer.
                .AddTestDevice("YOUR_TEST_DEVICE_ID")   // My Phone.

                .Build();
        }
        else
        {
            request = new AdRequest.Builder().Build();
        }
    }

    private void Start()
    {
        if (!initialized)
        {
            createAdRequest();
        }

        // Create an interstitial.
        ad = new InterstitialAd(advertisingID);

        // Check if ad is created.
        if (ad != null)
        {
            Debug.Log("Interstitial View has been created successfully.");
        }
        else
        {
            Debug.Log("Failed to create Interstitial View");
        }

        // Load an interstitial ad.
        loadAd();
    }

    void loadAd ()
    {
        Debug.Log("Loading Interstitial Ad");

        // Loading is skipped while no request exists.
        if (ad != null && request != null)
        {
            ad.LoadAd(request);
        }
    }

    public void showAd()
    {
        // IsLoaded guards against showing before the asynchronous load completes; until then the
        // call does nothing.
        if (ad != null && ad.IsLoaded())
        {
            ad.Show();
            shown = true;
        }
    }
}
