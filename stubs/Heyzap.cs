// Stands in for the Heyzap ads SDK: a plain stand-in, not rebuilt. Fetch makes an ad available,
// Show uses it; a rewarded video reports complete.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		/// <summary>
		/// Only logs; Heyzap's Start initializes the SDK and uses the options, ignored here.
		/// </summary>
		public static void Start(string publisherId, int options)
		{
			Debug.Log("Heyzap started: " + publisherId);
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		static bool available;
		static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		/// <summary>
		/// Ready at once, unlike Heyzap, whose fetch runs over the network and reports to the
		/// listener.
		/// </summary>
		public static void Fetch() { available = true; }
		public static bool IsAvailable() { return available; }

		public static void Show()
		{
			if (!available)
				return;
			available = false;
			Debug.Log("Heyzap rewarded video shown");
			if (listener != null)
				listener("incentivized_result_complete", "default");
		}
	}

	public static class HZInterstitialAd
	{
		static bool available;

		public static void Fetch() { available = true; }
		public static bool IsAvailable() { return available; }

		public static void Show()
		{
			if (!available)
				return;
			available = false;
			Debug.Log("Heyzap interstitial shown");
		}
	}

	public static class HZVideoAd
	{
		static bool available;

		public static void Fetch() { available = true; }
		public static bool IsAvailable() { return available; }

		public static void Show()
		{
			if (!available)
				return;
			available = false;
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

		public static void ShowWithOptions(HZBannerShowOptions options)
		{
			bannerShowing = true;
			Debug.Log("Heyzap banner shown at " + options.Position);
		}

		public static void Destroy()
		{
			bannerShowing = false;
			Debug.Log("Heyzap banner destroyed");
		}
	}
}
