// Stand-in for the ConsoliAds ad service (not rebuilt here): it shows no ad, and prints which
// interstitial the game asked for.
using System;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();

    public void initialize(bool userConsent) { }
    public void ShowInterstitial(int sceneIndex) => Console.WriteLine("ad: interstitial " + sceneIndex);
}
