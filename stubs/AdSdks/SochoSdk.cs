// Stand-in for the SochoSdk rewarded-video SDK: prints what it would show, one "[ad] What" line each.
using System;

public class SochoSdk
{
    public static SochoSdk Instance { get; } = new SochoSdk();

    /// <summary>The reward of the last PlayVideo. No video is watched here, so nothing runs it but a test's own call.</summary>
    public static Action heldReward;

    public static void PlayVideo(Action onRewarded)
    {
        Console.WriteLine("[ad] PlayVideo");
        heldReward = onRewarded;
    }

    public void CloseBigNative() { Console.WriteLine("[ad] CloseBigNative"); }

    public void LoadBigNativeNormal() { Console.WriteLine("[ad] LoadBigNativeNormal"); }

    public void ShowBannerTop() { Console.WriteLine("[ad] ShowBannerTop"); }
}
