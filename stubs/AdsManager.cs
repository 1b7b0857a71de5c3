// Stands in for the ads plug-in (ads are not rebuilt): it shows nothing and prints what it was
// asked for.
using System;

public class AdsManager
{
    public static void ShowBanner()
    {
        Console.WriteLine("ad banner");
    }

    public static void ShowAdmobInterstitial()
    {
        Console.WriteLine("ad interstitial");
    }
}
