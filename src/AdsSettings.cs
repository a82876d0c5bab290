/*
 * Static ad unit IDs and an offline store link, read by the ad manager's debug buttons, its
 * full-screen ad and its no-internet picture tap.
 */
using UnityEngine;

public class AdsSettings
{
	//banner ID
	public static string OfflineLink = "market://search?q=pub:Example+Publisher";
    public static string bannerEndLevel = "YOUR_ADMOB_BANNER_UNIT_ID";
    public static string bannerPreloader = "YOUR_ADMOB_PRELOADER_BANNER_UNIT_ID";
    public static string bannerInGame = "YOUR_ADMOB_BANNER_UNIT_ID";
    public static string bannerInterface = "YOUR_ADMOB_BANNER_UNIT_ID";
	
	//interstitial ID
	public static string interstitialEndLevel = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	
}
