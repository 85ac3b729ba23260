// Stand-ins for the ad services and the share plug-in (not the services themselves): nothing is shown or
// sent; each call is written to the host's log, where a test can see it.
using UnityEngine;

public class AdsManager
{
    static AdsManager shared;

    public static AdsManager SharedObject() => shared ?? (shared = new AdsManager());

    public void ShowBanner() => Host.Log("ads: ShowBanner");
    public void HideBanner() => Host.Log("ads: HideBanner");
    public void ShowAdmobInterstitial() => Host.Log("ads: ShowAdmobInterstitial");
    public void HideAdmobInterstitial() => Host.Log("ads: HideAdmobInterstitial");
    public void showunityOrApplovin() => Host.Log("ads: showunityOrApplovin");
    public void showUnityHeyzap() => Host.Log("ads: showUnityHeyzap");
}

public static class AppLovin
{
    public static string listener;

    public static void SetUnityAdListener(string gameObjectName)
    {
        listener = gameObjectName;
        Host.Log("ads: listener " + gameObjectName);
    }
}

public static class SocialNetworks
{
    public static void ShareURL(string title, string url) => Host.Log("share: " + title + " " + url);
}
