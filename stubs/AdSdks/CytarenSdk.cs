// Stand-in for the CytarenSdk ad SDK: prints what it would show, one "[ad] What" line each.
using System;

public class CytarenSdk
{
    public static CytarenSdk Instance { get; } = new CytarenSdk();

    /// <summary>DEFAULT (neither OPPO nor PANGOLIN) unless a test sets it.</summary>
    public AdSdkType CurrentSdkType { get; set; } = AdSdkType.DEFAULT;

    public void ShowBannerBottom() { Console.WriteLine("[ad] ShowBannerBottom"); }

    public void CloseBanner() { Console.WriteLine("[ad] CloseBanner"); }

    public void ShowBigNativeBottom() { Console.WriteLine("[ad] ShowBigNativeBottom"); }

    public void ShowInterstitial() { Console.WriteLine("[ad] ShowInterstitial"); }

    public void ShowInterstitialTime() { Console.WriteLine("[ad] ShowInterstitialTime"); }

    /// <summary>The SDK's quit dialog; the stand-in only prints it (it does not quit the app).</summary>
    public void OnQuitGame() { Console.WriteLine("[ad] OnQuitGame"); }
}
