using UnityEngine;


public class AdsManager : MonoBehaviour {

	public bool admobTestModeOn;
	public bool UnityTestModeOn;

	private static AdsManager _instance;
	public static AdsManager Instance
     {
         get
         {
             // Covers access before Awake has run by looking up the copy already in the scene.
             if (_instance == null)
             {
                 _instance = GameObject.FindObjectOfType<AdsManager>();
 
                 //Tell unity not to destroy this object when loading a new scene!
                 DontDestroyOnLoad(_instance.gameObject);
             }
             return _instance; 
         }
     }

    /// <summary>
    /// The first AdsManager to wake claims the singleton and survives scene loads; any later copy,
    /// such as one in a reloaded scene, destroys its own GameObject.
    /// </summary>
    void Awake()
     {
         if(_instance == null)
         {
             //If I am the first instance, make me the Singleton
             _instance = this;
             DontDestroyOnLoad(this);
         }
         else
         {
             //If a Singleton already exists and you find
             //another reference in scene, destroy it!
             if(this != _instance)
                 Destroy(this.gameObject);
         }
     }
	

    public void InitUnityadd(string _unityid)
    {
        // Initialization happens once; later calls, even with a different id, do nothing.
        if (!UnityEngine.Advertisements.Advertisement.isInitialized)
        {
            if (UnityTestModeOn)
            {
                UnityEngine.Advertisements.Advertisement.Initialize(_unityid, true);
            }
            else
            {
                UnityEngine.Advertisements.Advertisement.Initialize(_unityid, false);
            }
        }
    }

    public void InitHeyzappadd(string _heyzappid)
    {
        Heyzap.HeyzapAds.Start(_heyzappid, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
    }

    public void ShowHeyzappadd()
    {
        if (!Utils.ins.isRemAds)
        {
            Heyzap.HZInterstitialAd.Fetch();
            Heyzap.HZInterstitialAd.Show();
        }
    }

    public void ShowUnityAdd()
    {
        if (!Utils.ins.isRemAds)
        {
            // With no ad ready the call just returns; nothing is queued to show later.
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
        }
    }

	public void InitAdmob(string _BannerId,string _InterstitialId){
		if (!Utils.ins.isRemAds) {
			admob.Admob admobInstance = admob.Admob.Instance ();
			admobInstance.initAdmob (_BannerId, _InterstitialId);
			admobInstance.loadInterstitial ();
			if(admobTestModeOn){
				admobInstance.setTesting (true);
			}

		}
	}

	public void LoadInterstitial(){
		if (!Utils.ins.isRemAds) {
			admob.Admob admobInstance = admob.Admob.Instance ();
			admobInstance.loadInterstitial ();
		}
	}

	public void ShowInterstitial(){
		if (!Utils.ins.isRemAds) {
			admob.Admob admobInstance = admob.Admob.Instance ();
			// Only a loaded interstitial is shown; LoadInterstitial prepares the next one.
			if (admobInstance.isInterstitialReady ()) {
				admobInstance.showInterstitial ();
			}
		}
	}

	public void ShowSmartBannerAtBottom(){
		if (!Utils.ins.isRemAds) {
			admob.Admob.Instance ().showBannerRelative (admob.AdSize.SmartBanner, admob.AdPosition.BOTTOM_CENTER, 0);
		}
	}

	public void ShowSmartBannerAtTop(){
		if (!Utils.ins.isRemAds) {
			admob.Admob.Instance ().showBannerRelative (admob.AdSize.SmartBanner, admob.AdPosition.TOP_CENTER, 0);
		}
	}

	public void ShowBannerAtBottomRight(){
		if (!Utils.ins.isRemAds) {
			admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_RIGHT, 0);

		}
	}

	public void ShowBannerAtTop(){
		if (!Utils.ins.isRemAds) {

			admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0);
		}
	}

	/// <summary>
	/// Not gated by isRemAds, so a banner shown before the ad-removal purchase can still be taken
	/// down afterwards.
	/// </summary>
	public void HideBanner(){
		admob.Admob.Instance ().removeBanner ();
	}

	private void onBannerEvent(string eventName, string msg) 
	{
	}

	
	private void onRewardedVideoEvent(string eventName, string msg) 
	{
	}
}
