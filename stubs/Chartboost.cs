// Stand-in for the Chartboost SDK (not its code): no network; a cached interstitial is there at
// once, and showing it prints a line and uses it up.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation HomeScreen = new CBLocation ("Home Screen");
		readonly string name;

		CBLocation (string name) {
			this.name = name;
		}

		public override string ToString () {
			return name;
		}
	}

	public static class Chartboost {
		static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation> ();

		public static void cacheInterstitial (CBLocation location) {
			interstitials.Add (location);
		}

		// Nothing in the game shows a rewarded video.
		public static void cacheRewardedVideo (CBLocation location) {
		}

		public static bool hasInterstitial (CBLocation location) {
			return interstitials.Contains (location);
		}

		public static void showInterstitial (CBLocation location) {
			if (interstitials.Remove (location)) {
				Debug.Log ("[Chartboost] interstitial shown at " + location);
			}
		}
	}
}
