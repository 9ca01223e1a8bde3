// Stands in for the Heyzap ads SDK: a plain stand-in, not rebuilt. Fetch makes an ad available,
// Show uses it; a rewarded video reports complete unless a test sets completeViews to false.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static string publisherId;

		public static void Start(string publisherId, int options)
		{
			HeyzapAds.publisherId = publisherId;
			Debug.Log("Heyzap started: " + publisherId);
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		// Set by a test only: false makes the next shown videos report incomplete.
		public static bool completeViews = true;
		public static int shown;
		static bool available;
		static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		public static void Fetch() { available = true; }
		public static bool IsAvailable() { return available; }

		public static void Show()
		{
			if (!available)
				return;
			available = false;
			shown++;
			Debug.Log("Heyzap rewarded video shown");
			if (listener != null)
				listener(completeViews ? "incentivized_result_complete" : "incentivized_result_incomplete", "default");
		}
	}

	public static class HZInterstitialAd
	{
		public static int shown;
		static bool available;

		public static void Fetch() { available = true; }
		public static bool IsAvailable() { return available; }

		public static void Show()
		{
			if (!available)
				return;
			available = false;
			shown++;
			Debug.Log("Heyzap interstitial shown");
		}
	}

	public static class HZVideoAd
	{
		public static int shown;
		static bool available;

		public static void Fetch() { available = true; }
		public static bool IsAvailable() { return available; }

		public static void Show()
		{
			if (!available)
				return;
			available = false;
			shown++;
			Debug.Log("Heyzap video shown");
		}
	}

	public class HZBannerShowOptions
	{
		public string Position;
	}

	public static class HZBannerAd
	{
		public static bool bannerShowing;
		public static string bannerPosition;

		public static void ShowWithOptions(HZBannerShowOptions options)
		{
			bannerShowing = true;
			bannerPosition = options.Position;
			Debug.Log("Heyzap banner shown at " + options.Position);
		}

		public static void Destroy()
		{
			bannerShowing = false;
			Debug.Log("Heyzap banner destroyed");
		}
	}
}
