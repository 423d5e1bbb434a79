using System;

/// <summary>
/// It is Serializable, so Unity can save it inside other serialized objects.
/// </summary>
[Serializable]
public class MoreAppsUnit {
	public string id;
	public FullScreenAd[] fullScreenAds;
}
