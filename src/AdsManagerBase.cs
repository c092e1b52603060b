/*
 * Shows interstitial ads on a time interval, unless ads are disabled or the "isPremium" preference
 * is 1. Start picks one backend once: AdMob through Reign when admobId is filled in, otherwise
 * Unity Ads where the platform supports it. Callers poll TryShowAd, which compares Time.time with
 * nextTime. Closing an ad on either backend pushes nextTime forward by secondsThreshold, and the
 * AdMob path also caches the next ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Reign;

public class AdsManagerBase : ZALVIRA.SingletonPersist<AdsManagerBase> {
	
	public bool enableAdsAPI = true;
    public bool testMode = true;
    public string gameId;
    public string admobId;
    public string gameIdIOs;
    /// <summary>
    /// Minimum seconds between ads; with 180, an ad closed at Time.time 50 allows the next one only
    /// after 230.
    /// </summary>
    public float secondsThreshold = 180;
    
    public InterstitialAdDesc AdDesc;
    
    private float nextTime;
	private bool isInit = false;
    private static InterstitialAd ad;
    
    void Start(){
        Debug.Log("Init Ads");
		if (enableAdsAPI && !isInit && PlayerPrefs.GetInt("isPremium", 0) != 1)
		{
			// Unity Ads waits a full interval before its first ad: started at Time.time 2 with
			// 180, TryShowAd is refused until after 182.
			nextTime = Time.time + secondsThreshold;
			isInit = true;
		
			if (admobId!=string.Empty) {					
				// AdMob drops the initial wait, so the first TryShowAd in a later frame passes the
				// time check.
				nextTime = Time.time;
				AdDesc = new InterstitialAdDesc();
				AdDesc.Testing = testMode;
				AdDesc.EventCallback = eventCallback;
				AdDesc.WP8_AdAPI = InterstitialAdAPIs.AdMob;
				AdDesc.WP8_AdMob_UnitID = admobId;
				AdDesc.iOS_AdAPI = InterstitialAdAPIs.AdMob;
				AdDesc.iOS_AdMob_UnitID = admobId;
				AdDesc.Android_AdAPI = InterstitialAdAPIs.AdMob;
				AdDesc.Android_AdMob_UnitID = admobId;
				
				// The ad is cached only once createdCallback reports success.
				ad = InterstitialAdManager.CreateAd(AdDesc, createdCallback);
			}else if(Advertisement.isSupported){
				Advertisement.allowPrecache = true;
			    Advertisement.Initialize(gameId, testMode);
			    if(testMode)
			        Advertisement.debugLevel = Advertisement.DebugLevel.DEBUG;
			}else{
				Debug.Log("Platform not supported");
			}
		}
    }
    
    private void createdCallback(bool success)
    {
        Debug.Log(success);
        // Note that this bool does not mean that the ad
        // is cached and is ready to be displayed, it indicates
        // whether the ad object was created
        if (!success)
        {
            Debug.LogError("Failed to create InterstitialAd!");
        }else{
            ad.Cache();
        }
    }
    
    private void eventCallback(InterstitialAdEvents adEvent, string eventMessage)
    {
    	Debug.Log(adEvent);
        if(adEvent == InterstitialAdEvents.Failed){
			Debug.LogError(eventMessage);		
		}
        if(adEvent == InterstitialAdEvents.Closed){
			// The next interval is counted from the close, and a new ad is cached for the next show.
			nextTime = Time.time + secondsThreshold;
			ad.Cache();
		}
    }
    
    public bool TryShowAd()
    {
		if (isInit && PlayerPrefs.GetInt("isPremium", 0) != 1)
		{
			Debug.Log("ShowAd - "+Time.time+ " "+nextTime);
	        if (Time.time > nextTime)
	        {                
	           	// The AdMob ad takes precedence; for it nextTime is reset only by the Closed
	           	// event, while Unity Ads resets it in its result callback for any outcome.
	           	if (ad != null){
		            ad.Show();
	           	}else if(Advertisement.isInitialized){
					ShowOptions options = new ShowOptions();
					options.pause = true;
					options.resultCallback = delegate(ShowResult result){
						nextTime = Time.time + secondsThreshold;
						ZALVIRA.Tools.BroadcastMessageToAll("AdsClosed");
					};
					Advertisement.Show(null, options);
				}
	            // True means the interval had elapsed, whichever branch ran.
	            return true;
	        }
		}
        return false;
    }
    
}
