// Stand-in for the maker's ad service: it shows no ad, it prints which one was asked for.
using System;

public class DraverelTechAds {

	public static readonly DraverelTechAds Instance = new DraverelTechAds ();

	public void HideBanner () => Console.WriteLine ("ad: banner hidden");
	public void ShowBanner () => Console.WriteLine ("ad: banner");
	public void ShowInterstitial () => Console.WriteLine ("ad: interstitial");
	public void ShowVideoAd () => Console.WriteLine ("ad: video");
}
