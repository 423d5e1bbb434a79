// Stand-in for the ad SDK's AdSdkType: which ad network the build uses.
/// <summary>DEFAULT: a network other than OPPO and PANGOLIN (the stand-in's own value).</summary>
public enum AdSdkType { DEFAULT, OPPO, PANGOLIN }
