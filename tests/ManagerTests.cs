using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// One class, so that the tests, which share PlayerPrefs and the static instances, never run in parallel.
public class ManagerTests
{
    public ManagerTests()
    {
        // xUnit builds a new instance for every test, so each test starts with no stored values.
        File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
    }

    private static long Now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    // Starts both managers as Unity does, with the strength stored and last updated now.
    private static StrengthManager StartGame(int strength)
    {
        PlayerPrefs.SetInt("strength", strength);
        // Stamping the update time as now means no strength is earned on start.
        PlayerPrefs.SetString("strength_update", Now().ToString());
        return StartGame();
    }

    private static StrengthManager StartGame()
    {
        new StrengthManager().SendMessage("Start");
        new AdvertiseManager().SendMessage("Start");
        return StrengthManager.instance;
    }

    [Fact]
    public void StartRestoresStrengthAndAddsWhatWasEarnedAway()
    {
        // With nothing stored, start gives 20, which the resume test shows is the maximum.
        Assert.Equal(20, StartGame().currentStrength);

        PlayerPrefs.SetInt("strength", 10);
        // After 721 seconds away, 10 becomes 12, and the restored value is written back to the
        // prefs.
        PlayerPrefs.SetString("strength_update", (Now() - 721).ToString());
        Assert.Equal(12, StartGame().currentStrength);
        Assert.Equal(12, PlayerPrefs.GetInt("strength", 0));

        // Two units take two full periods, not 719 seconds.
        PlayerPrefs.SetInt("strength", 10);
        PlayerPrefs.SetString("strength_update", (Now() - 719).ToString());
        Assert.Equal(11, StartGame().currentStrength);
    }

    [Fact]
    public void ConsumeTakesStrengthRefusesTooMuchAndIsFreeWhenUnlimited()
    {
        StrengthManager manager = StartGame(5);
        Assert.True(manager.StrengthConsume(3));
        // A refused consume takes nothing: 5 - 3 leaves 2, which cannot pay another 3.
        Assert.False(manager.StrengthConsume(3));
        Assert.Equal(2, manager.currentStrength);

        // The flag is stored before the restart, since it is read at Start.
        PlayerPrefs.SetInt("strength_unlimited", 1);
        manager = StartGame(2);
        Assert.True(manager.StrengthConsume(3));
        Assert.Equal(2, manager.currentStrength);
    }

    [Fact]
    public void ResumeAndRecoverStopAtMaxStrength()
    {
        StrengthManager manager = StartGame(17);
        manager.StrengthResume(2);
        Assert.Equal(19, manager.currentStrength);
        manager.StrengthResume(2);
        Assert.Equal(20, manager.currentStrength);

        manager = StartGame(3);
        manager.StrengthRecover();
        Assert.Equal(20, manager.currentStrength);
    }

    [Fact]
    public void UnlimitedFillsStrengthAndLastsAfterRestart()
    {
        StrengthManager manager = StartGame(3);
        manager.StrengthUnlimited();
        Assert.Equal(20, manager.currentStrength);
        Assert.True(StartGame().unlimitedStrength);
    }

    [Fact]
    public void UpdateTimeShiftIsTheSecondsSinceTheLastUpdateAndNeverNegative()
    {
        StrengthManager manager = StartGame();
        PlayerPrefs.SetString("strength_update", (Now() - 100).ToString());
        // The range allows for a second ticking over between writing the stamp and reading it.
        Assert.InRange(manager.GetUpdateTimeShift(), 100, 101);

        // A stamp in the future, as after the clock moves back, gives 0 rather than a negative
        // shift.
        PlayerPrefs.SetString("strength_update", (Now() + 1000).ToString());
        Assert.Equal(0, manager.GetUpdateTimeShift());
    }

    [Fact]
    public void FinishedRewardedAdGivesStrengthFiveTimesADay()
    {
        StrengthManager manager = StartGame(10);
        AdvertiseManager ads = AdvertiseManager.instance;
        for (int i = 0; i < 5; i++)
        {
            Assert.True(ads.CanShowAdvertiseForStrength());
            ads.ShowAdvertiseForStrength(new ShowOptions { resultCallback = ads.ShowAdvertiseForStrengthComplete });
        }
        // Five finished ads at one unit each: 10 + 5 = 15, and a sixth is refused.
        Assert.Equal(15, manager.currentStrength);
        Assert.False(ads.CanShowAdvertiseForStrength());

        // Skipped or failed results give nothing, even when called directly.
        ads.ShowAdvertiseForStrengthComplete(ShowResult.Skipped);
        ads.ShowAdvertiseForStrengthComplete(ShowResult.Failed);
        Assert.Equal(15, manager.currentStrength);
    }

    [Fact]
    public void GameOverAdWaitsItsIntervalAfterBeingShown()
    {
        StartGame();
        AdvertiseManager ads = AdvertiseManager.instance;
        Assert.True(ads.CanShowAdvertiseForGameOver());
        ads.ShowAdvertiseForGameOver();
        Assert.False(ads.CanShowAdvertiseForGameOver());
    }

    [Fact]
    public void NoAdsIsSetAndCleared()
    {
        StartGame();
        AdvertiseManager.instance.SetNoAds(true);
        Assert.True(AdvertiseManager.instance.IsNoAds());
        AdvertiseManager.instance.SetNoAds(false);
        Assert.False(AdvertiseManager.instance.IsNoAds());
    }
}
