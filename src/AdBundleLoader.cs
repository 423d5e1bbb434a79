/*
 * Downloads a cross-promotion asset bundle and serves ad data from it. Start runs two coroutines
 * side by side. GetLastBundleVersion fills moreAppsInfo either from a JSON reply, at most once per
 * secondsToCheckWebsite, or from values cached in PlayerPrefs. LoadBundle polls until a bundle
 * path is present, then fetches the bundle through the version-keyed download cache and keeps its
 * MoreAppsAssetBundle component. The getters read that component, so they need isAdBundleLoaded to
 * be true first.
 */
using UnityEngine;
using System.Collections;
using ZenraNia;

public class AdBundleLoader : MonoBehaviour {

    /// <summary>
    /// Shape parsed from the JSON reply; JsonUtility fills fields whose names match the reply's
    /// keys.
    /// </summary>
    struct MoreAppsInfo
    {
        public int bundleversion;
        public string bundlepathios;
        public string bundlepathandroid;
    }

	#region properties

	public MoreAppsAssetBundle loadedMoreAppsAssetBundle {get; private set;}

	public bool isAdBundleLoaded {get; private set;}

	public bool debugAdBundleLoader;
    public string bundleInfoPHP = "https://www.kidsapps.example/moreapps/moreappsbundle";

    /// <summary>
    /// Measured in whole Unix seconds against the stored AdBundleLoaderLastDate.
    /// </summary>
    int secondsToCheckWebsite = 604800; //7 days

    MoreAppsInfo moreAppsInfo;

    #endregion

    #region BL

    /// <summary>
    /// Picks a random ad from the first other app whose show counter is at most 5. The counter is
    /// kept per app version and app id, starts at 0 and is bumped before returning. So each app is
    /// offered at most six times per version: count 5 shows and becomes 6, count 6 is skipped.
    /// Returns an empty FullScreenAd when no unit qualifies.
    /// </summary>
    public FullScreenAd GetFullScreenAd()
	{
		FullScreenAd returnedFullScreenAd = new FullScreenAd();
		
		for(int i = 0; i < loadedMoreAppsAssetBundle.moreAppsUnits.Length; i++)
		{
			// Skips this app's own unit and units that have no full-screen ads.
			if(loadedMoreAppsAssetBundle.moreAppsUnits[i].id != GameManager.I.appDefinition.appNameID && loadedMoreAppsAssetBundle.moreAppsUnits[i].fullScreenAds.Length > 0)
			{
				int fullscreenAdCount = PlayerPrefs.GetInt("FullScreenAd_" + Application.version + "_" + loadedMoreAppsAssetBundle.moreAppsUnits[i].id);

				if(fullscreenAdCount != -1 && fullscreenAdCount <= 5)
				{
					int randomFullScreenAd = Random.Range(0,loadedMoreAppsAssetBundle.moreAppsUnits[i].fullScreenAds.Length);
					PlayerPrefs.SetInt("FullScreenAd_" + Application.version + "_" + loadedMoreAppsAssetBundle.moreAppsUnits[i].id, fullscreenAdCount + 1);

					returnedFullScreenAd = loadedMoreAppsAssetBundle.moreAppsUnits[i].fullScreenAds[randomFullScreenAd];
					break;
				}
			}
		}
		
		return returnedFullScreenAd;
	}
	
	/// <summary>
	/// Linear search by id; an unknown id yields a new empty MoreAppsUnit rather than null.
	/// </summary>
	public MoreAppsUnit GetMoreAppsUnit(string id)
	{
		MoreAppsUnit moreAppsUnit = new MoreAppsUnit();
		
		for(int i = 0; i < loadedMoreAppsAssetBundle.moreAppsUnits.Length; i++)
		{
			if(loadedMoreAppsAssetBundle.moreAppsUnits[i].id == id)
			{
				moreAppsUnit = loadedMoreAppsAssetBundle.moreAppsUnits[i];
				break;
			}
		}
		
		return moreAppsUnit;
	}

    /// <summary>
    /// Returns the first unit that is not this app, or null when the bundle lists only this app or
    /// nothing.
    /// </summary>
    public MoreAppsUnit GetMoreAppsUnitForButton()
    {
        for (int i = 0; i < loadedMoreAppsAssetBundle.moreAppsUnits.Length; i++)
        {
            if (loadedMoreAppsAssetBundle.moreAppsUnits[i].id != GameManager.I.appDefinition.appNameID)
            {
                return loadedMoreAppsAssetBundle.moreAppsUnits[i];
            }
        }

        return null;
    }

    #endregion

    #region mono

    /// <summary>
    /// Both coroutines run in parallel; LoadBundle polls for the path instead of waiting for
    /// GetLastBundleVersion to finish.
    /// </summary>
    void Start ()
    {
        StartCoroutine(GetLastBundleVersion());
        StartCoroutine(LoadBundle());
	}

    /// <summary>
    /// Only one path is stored: the one chosen for the current platform when it was fetched. Both
    /// fields get that path, so LoadBundle finds it whichever field it reads.
    /// </summary>
    void UseCachedBundleVersion()
    {
        moreAppsInfo.bundlepathios = PlayerPrefs.GetString("AdBundleLoaderPath");
        moreAppsInfo.bundlepathandroid = PlayerPrefs.GetString("AdBundleLoaderPath");
        moreAppsInfo.bundleversion = PlayerPrefs.GetInt("AdBundleLoaderLastVersion");
    }

    IEnumerator GetLastBundleVersion()
    {
        int lastTimeChecked = PlayerPrefs.GetInt("AdBundleLoaderLastDate");

        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        // Whole seconds since the Unix epoch, the same form saved under AdBundleLoaderLastDate.
        int currentTime = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;

        // A missing date reads as 0, so the first run always fetches. After a fetch at time T, the
        // next fetch waits until the clock passes T + 604800.
        if(currentTime > lastTimeChecked + secondsToCheckWebsite)
        {
            WWW www = new WWW (bundleInfoPHP);
            yield return www;
            if(string.IsNullOrEmpty(www.error))
            {
                moreAppsInfo = JsonUtility.FromJson<MoreAppsInfo>(www.text);

                if (Application.platform == RuntimePlatform.Android)
                {
                    PlayerPrefs.SetString("AdBundleLoaderPath", moreAppsInfo.bundlepathandroid);
                }
                else
                {
                    PlayerPrefs.SetString("AdBundleLoaderPath", moreAppsInfo.bundlepathios);
                }
                
                PlayerPrefs.SetInt("AdBundleLoaderLastVersion", moreAppsInfo.bundleversion);
                // The date is stored only on success, so a failed request is retried on the next
                // start.
                PlayerPrefs.SetInt("AdBundleLoaderLastDate", currentTime);
                lastTimeChecked = currentTime;
            }
            else
            {
                if (debugAdBundleLoader)
                {
                    Debug.Log("<color=green>Ad Bundle Loader Event: Error retrieving More Apps Info - " + www.error + "</color>");
                }

                // Version 0 means nothing was cached yet. In that case moreAppsInfo keeps its
                // default and LoadBundle keeps waiting.
                if(PlayerPrefs.GetInt("AdBundleLoaderLastVersion") != 0)
                {
                    UseCachedBundleVersion();
                }
            }

            www.Dispose ();
            www = null;
        }
        else
        {
            UseCachedBundleVersion();
        }
    }
    
    IEnumerator LoadBundle()
    {
        // Waits until GetLastBundleVersion has set a path, from the reply or from the cache.
        while (moreAppsInfo.bundlepathios == null)
        {
            yield return null;
        }

        while (!Caching.ready)
        {
            yield return null;
        }

        string bundlepath = moreAppsInfo.bundlepathios;

        if (Application.platform == RuntimePlatform.Android)
        {
            bundlepath = moreAppsInfo.bundlepathandroid;
        }

        // The cached copy is reused when its version matches bundleversion; otherwise the bundle
        // is downloaded again.
        using (WWW www = WWW.LoadFromCacheOrDownload(bundlepath, moreAppsInfo.bundleversion))
        {
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);

                if (debugAdBundleLoader)
                {
                    Debug.Log("<color=green>Ad Bundle Loader Event: Error downloading bundle - " + www.error + "</color>");
                }
            }
            else if (www.assetBundle != null)
            {
                AssetBundle assetBundle = www.assetBundle;

                var request = assetBundle.LoadAssetAsync("MoreAppsAssetBundle", typeof(GameObject));
                yield return request;

                // Unload(false) frees the bundle's data but keeps the already loaded asset, so obj
                // remains usable.
                assetBundle.Unload(false);

                var obj = request.asset as GameObject;

                obj.transform.SetParent(transform);

                loadedMoreAppsAssetBundle = obj.GetComponent<MoreAppsAssetBundle>();
                // The getters above rely on loadedMoreAppsAssetBundle, which is set only on this
                // path.
                isAdBundleLoaded = true;

                if (debugAdBundleLoader)
                {
                    Debug.Log("<color=green>Ad Bundle Loader Event: Bundle Loaded</color>");
                }
            }
        }
    }

    #endregion
}
