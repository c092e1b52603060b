/*
 * Holds app-wide settings edited in the Inspector and, on Start, copies the store identifiers into
 * a Reign MarketingDesc held in desc. It also defines the PlayerPrefs keys for the sound and music
 * toggles that AudioManagerBase reads.
 */
using UnityEngine;
using Reign;

public class AppPrefs : ZALVIRA.SingletonPersist<AppPrefs> {
	
	public const string SOUND_ON = "SOUND_ON";
	public const string MUSIC_ON = "MUSIC_ON";
	
	private int appType;
	
    public string appName;
    public string appVersion;
    [Multiline]
    public string shareMessage;
    
    public string Editor_URL;
    public string WinRT_PackageFamilyName; 
    public string iOS_AppID;
    public MarketingStores Android_MarketingStore;
    public string Android_GooglePlay_BundleID;
    public string Android_TV_GooglePlay_BundleID;
    public string Android_Amazon_BundleID;
    public string BB10_AppID;

	public Color loadingFadeColor;

    [HideInInspector]    
    public MarketingDesc desc;
    
    // Use this for initialization
	void Start () {
        // desc stays null until Start runs, so code that reads it earlier finds nothing.
        desc = new MarketingDesc();
        desc.Editor_URL = this.Editor_URL;
        desc.Win8_PackageFamilyName = this.WinRT_PackageFamilyName;
        desc.iOS_AppID = this.iOS_AppID;
        desc.BB10_AppID = this.BB10_AppID;
        desc.Android_MarketingStore = this.Android_MarketingStore;
        desc.Android_GooglePlay_BundleID = this.Android_GooglePlay_BundleID;
        desc.Android_Amazon_BundleID = this.Android_Amazon_BundleID;
	}
}
