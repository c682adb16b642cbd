// Stand-in for the Adunion4Unity ads SDK: it only says what it did.
using UnityEngine;

public class Adunion4Unity
{
    public static Adunion4Unity Instance = new Adunion4Unity();

    public void closeBannerAd()
    {
        Debug.Log("Banner ad closed");
    }

    public void stopLoadingInterstitialAd()
    {
        Debug.Log("Interstitial ads stopped");
    }
}
