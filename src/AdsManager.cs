/*
 * Sets up ad networks and push messaging for a Unity scene and picks which network shows an
 * interstitial. On Start, one AdsManager sets time to normal speed and initializes the Google
 * Mobile Ads SDK. It then requests a top smart banner and an interstitial, caches Chartboost ads
 * at the home-screen location, and starts StartApp with automatic ads and a top banner. Finally it
 * shows the banner and subscribes to Firebase messaging events. ShowAmobStaticAds tries AdMob
 * first, then Chartboost, then StartApp. The event handlers and listener classes only log.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ChartboostSDK;
using GoogleMobileAds.Api;
using StartApp;
using AOT;

/// <summary>
/// The constructor ignores its argument, so this attribute only marks a method and stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type) { }
}

public class AdsManager : MonoBehaviour
{

	/// <summary>
	/// Set in Start and handed to StartAppWrapper.loadAd, which holds it as the callback for
	/// StartApp ad events.
	/// </summary>
	private StartAppWrapper.AdEventListener adEventListener;
    private bool isInterstitialLoadedAdmob=false;
    private bool isInterstitialLoadedChartboost = false;
    private bool isInterstitialLoadedStartApp = false;

    public static AdsManager instance;

    /// <summary>
    /// Looks up the scene's AdsManager the first time it is needed. Unity's overloaded == treats a
    /// destroyed object as null, so after the instance is destroyed the next read searches again.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AdsManager>();
            }
            return instance;
        }
    }

    public BannerView bannerView;
   
    public InterstitialAd admobInterstitial;

    /// <summary>
    /// These IDs are read only when the AdMob objects are built in Start, so they must be set
    /// before then; values set in the Unity inspector replace these initializers.
    /// </summary>
    public string admobInterstitialID = "**Your Admob Interstitial ID**";
    public string admobBannerID = "**Your Admob Banner ID**";


    /// <summary>
    /// Banner event handlers, attached in RequestAdmobBanner; each only logs.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        logDebug("Banner HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        logDebug("Banner HandleFailedToReceiveAd event received with message: " + args.Message);
        
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        logDebug("Banner HandleAdOpened event received");
    }


    void HandleAdClosing(object sender, EventArgs args)
    {
        logDebug("Banner HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        logDebug("Banner HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        logDebug("Banner HandleAdLeftApplication event received");
    }


    /// <summary>
    /// Interstitial event handlers, attached in RequestAdmobInterstitial; each only logs. None of
    /// them requests a new ad, so reloading happens in ShowAmobStaticAds.
    /// </summary>
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        logDebug("Interstitial HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        logDebug("Interstitial HandleInterstitialFailedToLoad event received with message: " + args.Message);
        
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        logDebug("Interstitial HandleInterstitialOpened event received");
    }


    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        logDebug("Interstitial HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        logDebug("Interstitial HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        logDebug("Interstitial HandleInterstitialLeftApplication event received");
    }

    /// <summary>
    /// Each call builds a new BannerView and replaces the bannerView reference. Handlers are
    /// attached before LoadAd so load results are not missed.
    /// </summary>
    public void RequestAdmobBanner()
    {
        logDebug("AdsManager RequestAdmobBanner");
        bannerView = new BannerView(admobBannerID, AdSize.SmartBanner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.OnAdLoaded += this.HandleAdLoaded;
        bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.OnAdOpening += this.HandleAdOpened;
        bannerView.OnAdClosed += this.HandleAdClosed;
        bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        bannerView.LoadAd(request);
    }

    /// <summary>
    /// Builds a fresh InterstitialAd on every call and replaces admobInterstitial, attaching the
    /// handlers before LoadAd.
    /// </summary>
    public void RequestAdmobInterstitial(bool firstTime)
    {
        logDebug("AdsManager RequestAdmobInterstitial");
        admobInterstitial = new InterstitialAd(admobInterstitialID);
        AdRequest request = new AdRequest.Builder().Build();
        admobInterstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        admobInterstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        admobInterstitial.OnAdOpening += this.HandleInterstitialOpened;
        admobInterstitial.OnAdClosed += this.HandleInterstitialClosed;
        admobInterstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        admobInterstitial.LoadAd(request);
    }


    #region Firebase PUSH
    /// <summary>
    /// Firebase handlers subscribed at the end of Start; they log the registration token and the
    /// sender of each message.
    /// </summary>
    public void OnTokenReceived(object sender, Firebase.Messaging.TokenReceivedEventArgs token)
    {
        logDebug("Received Registration Token: " + token.Token);
    }

    public void OnMessageReceived(object sender, Firebase.Messaging.MessageReceivedEventArgs e)
    {
        logDebug("Received a new message from: " + e.Message.From);
    }
    #endregion



    void Start()
    {
        logDebug("AdsManager Start");
        // Restores normal game speed whenever this Start runs, for example after a scene that
        // paused time.
        Time.timeScale = 1;

        // Keeps only the first AdsManager found and destroys the game objects of the rest. The
        // loop stops before index 0, so one instance always survives; the rest start nothing.
        AdsManager[] obj = GameObject.FindObjectsOfType<AdsManager>();
        if (obj.Length > 1)
        {
            for (int i = obj.Length - 1; i > 0; i--)
            {
                Destroy(obj[i].gameObject);
            }
            if (obj[0] != this)
            {
                return;
            }
        }

        // The SDK is initialized before any banner or interstitial request is made below.
        MobileAds.Initialize("**Your Admob App ID**");
        RequestAdmobBanner();
        RequestAdmobInterstitial(true);

        // Caching here lets Chartboost.hasInterstitial return true later in ShowAmobStaticAds.
        Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);

        // StartApp is initialized before loadAd and addBanner use it.
        adEventListener = new AdEventListenerImplementation();
        StartAppWrapper.init();
        StartAppWrapper.loadAd(StartAppWrapper.AdMode.AUTOMATIC, adEventListener);
        StartAppWrapper.addBanner(StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.TOP);

       

        // bannerView was just assigned by RequestAdmobBanner, so the null check inside passes and
        // Show is called.
        ShowAdmobBanner();

        Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;
        Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;

    }

    /// <summary>
    /// Static so the nested listener classes can log without an AdsManager instance.
    /// </summary>
    private static void logDebug(string str)
    {
        Debug.Log(str);
    }


    #region Admob Banner
    /// <summary>
    /// Logs StartApp display events; it is created only as a field of
    /// AdEventListenerImplementation.
    /// </summary>
    public class AdDisplayListenerImplementation : StartAppWrapper.AdDisplayListener
    {
        
        public void adHidden()
        {
            AdsManager.logDebug("Ad Hidden");           
        }

        public void adDisplayed()
        {
            AdsManager.logDebug("StartAppWrapper Ad Displayed");
        }

        public void adClicked()
        {
            AdsManager.logDebug("StartAppWrapper Ad Clicked");
        }

    }

    /// <summary>
    /// The listener passed to StartAppWrapper.loadAd in Start; it logs whether an ad arrived.
    /// </summary>
    public class AdEventListenerImplementation : StartAppWrapper.AdEventListener
    {

        private StartAppWrapper.AdDisplayListener adDisplayListener = new AdDisplayListenerImplementation();

        public void onReceiveAd()
        {
            AdsManager.logDebug("StartAppWrapper Ad received");                  
        }

        public void onFailedToReceiveAd()
        {
            AdsManager.logDebug("StartAppWrapper Ad failed to receive");
        }
    }

    /// <summary>
    /// The null check covers calls made before Start has requested a banner; the log line runs
    /// either way.
    /// </summary>
    public void ShowAdmobBanner()
    {
        logDebug("AdsManager ShowAdmobBanner!");

        if (bannerView != null)
        {
            bannerView.Show();
        }

        logDebug("Showing Admob Banner");
    }

    /// <summary>
    /// Hides the banner without destroying it, so ShowAdmobBanner can show the same view again.
    /// </summary>
    public void HideAdmobBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }

        logDebug("Hiding Admob Banner");
    }
    #endregion
    #region MenuScene & LevelChoicesScene

    /// <summary>
    /// Fallback chain for an interstitial. A loaded AdMob ad is shown first; otherwise a Chartboost
    /// ad cached at HomeScreen is shown; otherwise Chartboost is asked to cache one and StartApp
    /// shows its ad. Example: AdMob not loaded and nothing cached at Chartboost leads to
    /// cacheInterstitial, then StartAppWrapper.showAd.
    /// </summary>
    public void ShowAmobStaticAds()
    {
        logDebug("AdsManager ShowAmobStaticAds!");
        if (admobInterstitial != null)
        {
            if (admobInterstitial.IsLoaded())
            {
                admobInterstitial.Show();
                // A new interstitial is requested right after Show, so one can be loaded for the
                // next call.
                RequestAdmobInterstitial(false);
                logDebug("Showing Admob Static Ads");
            }
            else
            {
                logDebug("Static Ad is not available show interstitial chartboost");
                if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    logDebug("Chartboost.hasInterstitial(CBLocation.HomeScreen)");
                    // No re-cache follows showing here, so the next call that reaches this branch
                    // may find nothing cached and fall through to StartApp.
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
                else
                {
                    logDebug("Chartboost.has not Interstitial(CBLocation.HomeScreen) caching...");
                    Chartboost.cacheInterstitial(CBLocation.HomeScreen);
                    StartAppWrapper.showAd();                    
                }
            }
        }
        else
        {
            // Same Chartboost-then-StartApp fallback as above, used when no AdMob interstitial has
            // been created yet.
            logDebug("Static Ad Admob is null trying to show chartboost");
            if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
            {
                logDebug("Chartboost.hasInterstitial(CBLocation.HomeScreen)");
                Chartboost.showInterstitial(CBLocation.HomeScreen);
            }
            else
            {
                logDebug("Chartboost.has not Interstitial(CBLocation.HomeScreen) caching...");
                Chartboost.cacheInterstitial(CBLocation.HomeScreen);
                StartAppWrapper.showAd();
            }
        }
    }
    #endregion

    

}
