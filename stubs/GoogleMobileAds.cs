// Stand-in for the Google Mobile Ads (AdMob) SDK (not its code): no network; an ad loads at once
// and what a player would see is printed as a line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public static class MobileAds {
		public static void Initialize (string appId) {
		}
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class CustomNativeEventArgs : EventArgs {
	}

	/// <summary>
	/// The events of a banner or an interstitial.
	/// </summary>
	public abstract class AdView {
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;

		// An ad always loads here, and the player never leaves for one.
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }
		public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

		protected void Loaded () {
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		// The player sees the ad and closes it.
		protected void Opened () {
			OnAdOpening?.Invoke (this, EventArgs.Empty);
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}

	public class BannerView : AdView {
		readonly AdPosition position;

		public BannerView (string adUnitId, AdSize size, AdPosition position) {
			this.position = position;
		}

		public void LoadAd (AdRequest request) {
			Loaded ();
		}

		public void Show () {
			Debug.Log ("[AdMob] banner shown at the " + position);
		}

		public void Hide () {
			Debug.Log ("[AdMob] banner hidden");
		}
	}

	public class InterstitialAd : AdView {
		bool loaded;

		public InterstitialAd (string adUnitId) {
		}

		public void LoadAd (AdRequest request) {
			loaded = true;
			Loaded ();
		}

		public bool IsLoaded () {
			return loaded;
		}

		// An interstitial shows once.
		public void Show () {
			if (loaded) {
				loaded = false;
				Debug.Log ("[AdMob] interstitial shown");
				Opened ();
			}
		}
	}
}
