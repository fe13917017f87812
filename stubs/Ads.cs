// Stand-ins for three ad SDKs: Unity Ads (UnityEngine.Advertisements), StartApp and Heyzap. No ad network is
// reachable here: Unity Ads is not supported, so it is never initialized and Show shows nothing; the StartApp and
// Heyzap calls print one line each and show nothing. Not the makers' code.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		/// <summary>
		/// Always false in this stub, unlike Unity Ads, which gives true on supported platforms.
		/// </summary>
		public static bool isSupported => false;
		public static void Initialize(string appId) { }
		public static void Show() { }
	}
}

namespace StartApp {
	public static class StartAppWrapper {
		public static void init() => Console.WriteLine("StartApp init (stand-in, no ad)");
		public static void loadAd() => Console.WriteLine("StartApp loadAd (stand-in, no ad)");
		public static void showAd() => Console.WriteLine("StartApp showAd (stand-in, no ad)");
	}
}

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;
		public static void Start(string publisherId, int options) => Console.WriteLine("Heyzap Start (stand-in, no ad)");
	}

	public static class HZInterstitialAd {
		public static void Show() => Console.WriteLine("Heyzap interstitial Show (stand-in, no ad)");
	}
}
