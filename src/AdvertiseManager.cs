using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdvertiseManager : MonoBehaviour {

    public static AdvertiseManager instance;

    public static string advertiseZoneId;

    public static int activeTimeInSeconds = 300;

    public static int activeTimesPerDay = 5;

    void Start () {
        instance = this;
    }

    public bool IsAdvertiseReady()
    {
        return Advertisement.IsReady(advertiseZoneId);
    }

    public bool CanShowAdvertiseForStrength()
    {
        // The count is keyed by the local short date string, so it starts again at 0 each local
        // day.
        string date = DateTime.Now.ToShortDateString();
        return PlayerPrefs.GetInt(date, 0) < activeTimesPerDay;
    }

    public void ShowAdvertiseForStrength(ShowOptions options = null)
    {
        if (IsAdvertiseReady())
        {
            Advertisement.Show(advertiseZoneId, options);
        }
        else
        {
            Debug.Log("Advertisement Not Ready Yet !");
        }
    }

    public void ShowAdvertiseForStrengthComplete(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                string date = DateTime.Now.ToShortDateString();
                int activeTimes = PlayerPrefs.GetInt(date, 0) + 1;
                // Keeps the stored count between 0 and activeTimesPerDay. With a limit of 5, a
                // sixth finish still stores 5.
                int newTimes = activeTimes > activeTimesPerDay ? activeTimesPerDay : (activeTimes < 0 ? 0 : activeTimes);
                PlayerPrefs.SetInt(date, newTimes);
                // Energy is granted only for a finished ad.
                StrengthManager.instance.SetStrength(StrengthManager.instance.currentStrength + 1, 0);
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    public bool CanShowAdvertiseForGameOver()
    {
        // PlayerPrefs has no long type, so the Unix seconds are stored as a string. A missing key
        // reads as 0, so the first game-over ad is always allowed.
        long last = long.Parse(PlayerPrefs.GetString("last_advertise_show_for_gameover", "0"));
        long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
        return now - last >= activeTimeInSeconds;
    }

    public void ShowAdvertiseForGameOver(ShowOptions options = null)
    {
        if (IsAdvertiseReady())
        {
            Advertisement.Show(advertiseZoneId, options);
            // The interval starts when the ad is requested, whether or not the player finishes or
            // skips it.
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
            PlayerPrefs.SetString("last_advertise_show_for_gameover", now.ToString());
        }
        else
        {
            Debug.Log("Advertisement Not Ready Yet !");
        }
    }

    public bool IsNoAds()
    {
        return PlayerPrefs.GetInt("NoAds", 0) == 1;
    }

    public void SetNoAds(bool active)
    {
        PlayerPrefs.SetInt("NoAds", active ? 1 : 0);
        if (active)
        {
            Adunion4Unity.Instance.closeBannerAd();
            Adunion4Unity.Instance.stopLoadingInterstitialAd();
        }
    }
}
