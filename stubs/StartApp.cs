// Stand-in for the StartApp SDK (not its code): no network; a loaded ad is there at once, and
// showing it prints a line and uses it up.
using UnityEngine;

namespace StartApp {

	public static class StartAppWrapper {
		static bool loaded;

		public interface AdEventListener {
			void onReceiveAd ();
			void onFailedToReceiveAd ();
		}

		public interface AdDisplayListener {
			void adHidden ();
			void adDisplayed ();
			void adClicked ();
		}

		public enum AdMode { AUTOMATIC }
		public enum BannerType { AUTOMATIC }
		public enum BannerPosition { TOP }

		public static void init () {
		}

		public static void loadAd () {
			loaded = true;
		}

		public static void loadAd (AdMode mode, AdEventListener listener) {
			loadAd ();
			listener.onReceiveAd ();
		}

		public static void addBanner (BannerType type, BannerPosition position) {
			Debug.Log ("[StartApp] banner shown at the " + position);
		}

		public static void showAd () {
			if (loaded) {
				loaded = false;
				Debug.Log ("[StartApp] ad shown");
			}
		}

		// Takes the back press to show a loaded ad; false when none is loaded.
		public static bool onBackPressed (string gameObjectName) {
			if (!loaded) {
				return false;
			}
			loaded = false;
			Debug.Log ("[StartApp] ad shown for the back press");
			return true;
		}
	}
}
