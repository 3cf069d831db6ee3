// Stand-in for the Google Mobile Ads interstitial script (GoogleMobileAdsDemoScript) that the scenes
// hold: it shows no ad, it logs and counts the interstitials it was asked for.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    /// <summary>Interstitials asked for since the host started.</summary>
    public static int Shown;

    public void ShowInterstitial()
    {
        Shown++;
        Debug.Log("GoogleMobileAds: ShowInterstitial");
    }
}
