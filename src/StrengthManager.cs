using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Keeps a stamina value between 0 and maxStrength, saved in PlayerPrefs, and adds one unit per
/// updateTimeInSeconds, including time that passed while the game was closed.
/// </summary>
public class StrengthManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null until this component has started.
    /// </summary>
    public static StrengthManager instance;
    public static int updateTimeInSeconds = 6 * 60;
    public static int maxStrength = 20;
    public static int strengthRecoverCredits = 10000;

    public int currentStrength;
    public bool unlimitedStrength;
    private bool waitingForUpdate;

    void Start()
    {
        instance = this;
        // With no saved value, the player starts at maxStrength.
        currentStrength = PlayerPrefs.GetInt("strength", maxStrength);
        unlimitedStrength = PlayerPrefs.GetInt("strength_unlimited", 0) == 1;

        // Credits units earned since the saved timestamp before any timer is scheduled.
        UpdateStrength();
    }

    void UpdateStrength()
    {
        // Cleared first so that the SetStrength call below can schedule the next Invoke.
        waitingForUpdate = false;
        if (currentStrength < maxStrength)
        {
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            // With no saved timestamp, timeShift equals the whole epoch time, so strength fills to
            // maxStrength through the clamp in SetStrength.
            long lastUpdate = long.Parse(PlayerPrefs.GetString("strength_update", "0"));
            // Example: a last update 721 seconds ago gives timeShift 721, adding 2 units with the
            // next due in 359 seconds.
            long timeShift = now - lastUpdate;
            Debug.Log("timeShift:" + timeShift);

            int plusStrength = (int)(timeShift / updateTimeInSeconds);
            SetStrength(currentStrength + plusStrength, (int)(timeShift % updateTimeInSeconds));
        }
    }

    public void SetStrength(int strength, int timeShiftSeconds)
    {
        // For example, an elapsed remainder of 1 second gives 359 seconds until the next unit.
        int nextUpdateSeconds = updateTimeInSeconds - timeShiftSeconds;
        currentStrength = strength > maxStrength ? maxStrength : strength < 0 ? 0 : strength;
        PlayerPrefs.SetInt("strength", currentStrength);
        Debug.Log("currentStrength:" + currentStrength + "   nextUpdateSeconds:" + nextUpdateSeconds);

        if (currentStrength == maxStrength)
        {
            CancelInvoke("UpdateStrength");
            waitingForUpdate = false;
        }
        else if (!waitingForUpdate)
        {
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            // The start of the current interval is stored backdated by the seconds already
            // elapsed, and UpdateStrength measures from it.
            PlayerPrefs.SetString("strength_update", (now - timeShiftSeconds).ToString());

            if (currentStrength < maxStrength)
            {
                waitingForUpdate = true;
                Invoke("UpdateStrength", nextUpdateSeconds == 0 ? updateTimeInSeconds : nextUpdateSeconds);
            }
        }
    }

    public bool StrengthConsume(int strength)
    {
        // Unlimited mode reports success without lowering strength.
        if (unlimitedStrength)
        {
            return true;
        }

        if (currentStrength < strength)
        {
            // An insufficient amount changes nothing.
            return false;
        }
        else
        {
            SetStrength(currentStrength - strength, 0);
            return true;
        }
    }
    public void StrengthResume(int strength)
    {
        SetStrength(currentStrength + strength, 0);
    }
    public void StrengthRecover()
    {
        SetStrength(maxStrength, 0);
    }
    public void StrengthUnlimited()
    {
        SetStrength(maxStrength, 0);
        unlimitedStrength = true;
        PlayerPrefs.SetInt("strength_unlimited", 1);
    }

    public int GetUpdateTimeShift()
    {
        long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        long lastUpdate = long.Parse(PlayerPrefs.GetString("strength_update", "0"));

        // If the device clock is earlier than the stored timestamp, this returns 0.
        return (int)(now < lastUpdate ? 0 : now - lastUpdate);
    }
}
