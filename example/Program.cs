// Does Unity's part: creates both managers, starts them, then does what each word asks, as the game's screens would.
using UnityEngine;
using UnityEngine.Advertisements;

new StrengthManager().SendMessage("Start");
new AdvertiseManager().SendMessage("Start");
PrintState();

for (int i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "play":
            // The word after "play" is read as the amount, and the loop then skips it; a missing
            // or non-numeric word throws.
            if (!StrengthManager.instance.StrengthConsume(int.Parse(args[++i])))
            {
                Debug.Log("Not enough strength to play");
            }
            break;
        case "resume":
            StrengthManager.instance.StrengthResume(int.Parse(args[++i]));
            break;
        case "ad":
            if (AdvertiseManager.instance.CanShowAdvertiseForStrength())
            {
                AdvertiseManager.instance.ShowAdvertiseForStrength(new ShowOptions { resultCallback = AdvertiseManager.instance.ShowAdvertiseForStrengthComplete });
            }
            else
            {
                Debug.Log("Today's limit of ads for strength is reached");
            }
            break;
        case "gameover":
            if (!AdvertiseManager.instance.IsNoAds() && AdvertiseManager.instance.CanShowAdvertiseForGameOver())
            {
                AdvertiseManager.instance.ShowAdvertiseForGameOver();
            }
            else
            {
                Debug.Log("Game-over ad skipped");
            }
            break;
        default:
            Debug.Log("Words: play N, resume N, ad, gameover");
            // An unknown word prints the usage and ends the whole run, so any words after it are
            // never carried out.
            return;
    }
    PrintState();
}

void PrintState()
{
    StrengthManager manager = StrengthManager.instance;
    // The countdown is only shown below the maximum, and it is the period less the seconds since
    // the last update.
    string next = manager.currentStrength < StrengthManager.maxStrength ? "   next unit in " + (StrengthManager.updateTimeInSeconds - manager.GetUpdateTimeShift()) + " s" : "";
    Debug.Log("strength: " + manager.currentStrength + "   unlimited: " + manager.unlimitedStrength + next);
}
