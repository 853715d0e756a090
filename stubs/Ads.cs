// Stand-ins for the two ad services the game calls, Unity Ads and Google Mobile Ads: there is no ad network here,
// so no Unity ad is ever ready, and each ad asked for is written to the console.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		/// <summary>
		/// testMode is ignored; Unity Ads uses it.
		/// </summary>
		public static void Initialize(string gameId, bool testMode) => Console.WriteLine($"Unity Ads: initialized for {gameId}");
		public static bool IsReady() => false;
		public static void Show() => Console.WriteLine("Unity Ads: ad shown");
	}
}

// Google Mobile Ads' sample script, which the game keeps on an "Ads" object in each scene.
public class GoogleMobileAdsDemoScript : UnityEngine.MonoBehaviour {
	public void ShowInterstitial() => print("Google Mobile Ads: interstitial asked for");
}
