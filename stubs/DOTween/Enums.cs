// Stand-in for the DOTween tween library (DG.Tweening): the option values this project's callers pass.
namespace DG.Tweening
{
    /// <summary>Easing curves; each is computed in EaseCurve with its usual formula.</summary>
    public enum Ease
    {
        Linear,
        InQuad, OutQuad, InOutQuad,
        OutSine, InOutSine,
        InExpo, OutExpo, InOutExpo,
        OutQuint, InOutQuint,
        InBack, OutBack,
        OutBounce,
        OutElastic
    }

    /// <summary>Yoyo: every second loop runs backwards.</summary>
    public enum LoopType { Yoyo }

    /// <summary>
    /// Fast: shortest way to the end angles. FastBeyond360: the end angles as given, full turns included.
    /// LocalAxisAdd: the angles are added to the start rotation around its own axes.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    /// <summary>The stand-in follows the waypoints with straight segments whatever the type.</summary>
    public enum PathType { CatmullRom }

    public enum PathMode { Full3D }
}
