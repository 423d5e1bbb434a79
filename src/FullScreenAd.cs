using System;

/// <summary>
/// It is Serializable so MoreAppsUnit's array of it serializes. It holds no fields.
/// </summary>
[Serializable]
public class FullScreenAd {
}
