// Stand-in for the game's ad service (ads are not rebuilt): each call prints the ad that it would
// show and keeps its name in lastAd.
using UnityEngine;

public class ADManager : MonoBehaviour
{
    public static string lastAd;

    static void Show(string ad)
    {
        lastAd = ad;
        print("Ad: " + ad);
    }

    public static void ShowBannerBottom_Right() => Show("banner bottom right");
    public static void ShowBannerLarge_Left() => Show("banner large left");
    public void GameplayAd() => Show("gameplay");
    public void ShowInterstitial() => Show("interstitial");
}
