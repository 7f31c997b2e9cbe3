// Stand-in for the ad service. Ads are not rebuilt: each call logs the ad it would show, and the
// rewarded video is never watched, so it rewards nothing.
using UnityEngine;

public static class AdInitializer
{
    public static void ShowStartButtonPressAdd() => Debug.Log("Ad: start button");
    public static void ShowGameStartedAdd() => Debug.Log("Ad: game started");
    public static void ShowGamePausedAdd() => Debug.Log("Ad: game paused");
    public static void ShowGameFaillScreenAdd() => Debug.Log("Ad: level failed");
    public static void ShowGameCompleteScreenAdd() => Debug.Log("Ad: level complete");
    public static void ShowBackToMainMenuScreenAdd() => Debug.Log("Ad: back to main menu");
    public static void RateUsButtonPress() => Debug.Log("Ad: rate us");
    public static void MoreAppsButtonPress() => Debug.Log("Ad: more apps");

    public static bool ShowUnityAdIncentivized()
    {
        Debug.Log("Ad: rewarded video not watched");
        return false;
    }
}
