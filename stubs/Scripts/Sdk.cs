// Stand-in for the platform SDK (ads, billing, sign-in, store and share): no
// service is reachable, so ads complete at once, billing answers unpaid, the store's package
// check refuses and the rest is printed.
using System;

using UnityEngine;

public abstract class GameInterface
{
    public static GameInterface gameInterface;

    public void SetInterface(GameInterface imp)
    {
        gameInterface = imp;
    }

    public abstract void Reward(string rewardItem);
    public abstract void Pay(string rewardItem);
}

public static class GameManager
{
    private static string package;

    public static void SetPackage(string name)
    {
        package = name;
    }

    // The store's package (licence) check: there is no store, so it always refuses.
    public static bool CheckPackage()
    {
        Debug.Log("SDK: package check refused");
        return false;
    }

    public static void GameStart()
    {
        Debug.Log("SDK: game start");
    }

    public static void GamePause(Action next)
    {
        next();
    }

    public static void GameOver(Action next)
    {
        next();
    }

    public static void MoreGame(Action next)
    {
        next();
    }

    public static void ExitGame(Action next)
    {
        next();
    }

    public static void unlockAchievement(string id)
    {
        Debug.Log("SDK: achievement unlocked " + id);
    }

    public static void submitScore(string board, long score)
    {
        Debug.Log("SDK: score " + score + " sent to " + board);
    }

    public static void ShowLeaderboardsRequested()
    {
        Debug.Log("SDK: leaderboards shown");
    }

    public static void ShowAchievementsRequested()
    {
        Debug.Log("SDK: achievements shown");
    }

    public static void ShareOther()
    {
        Debug.Log("SDK: share sheet opened");
    }

    public static void RateGame()
    {
        Debug.Log("SDK: store rating page opened");
    }

    // Billing answers unpaid and never calls GameInterface.Pay.
    public static void Purchase(string item)
    {
        Debug.Log("SDK: billing answered unpaid for " + item);
    }
}

public class Ads
{
    public static Ads ads = new Ads();

    public void showRewardedVideoAd()
    {
        Debug.Log("SDK: rewarded ad completed");
        if (GameInterface.gameInterface != null)
        {
            GameInterface.gameInterface.Reward("rewardedVideo");
        }
    }

    public void showInterstitialAd(string placement)
    {
        Debug.Log("SDK: interstitial ad (nothing shown)");
    }
}

public static class AdsManager
{
    public static void SetRemoveAds(bool remove)
    {
        Debug.Log("SDK: remove ads " + remove);
    }
}

public static class U3dCall
{
    public static void OpenDownload(string package)
    {
        Debug.Log("SDK: store page opened for " + package);
    }
}
