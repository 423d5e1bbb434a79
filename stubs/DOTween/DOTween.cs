// Stand-in for the DOTween tween library (DG.Tweening): DOTween.Sequence and DOVirtual.DelayedCall.
namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>An empty, running Sequence without target, filled by AppendInterval / AppendCallback.</summary>
        public static Sequence Sequence() { return TweenRunner.Add(new Sequence(null)); }
    }

    public static class DOVirtual
    {
        /// <summary>Calls callback once after delay seconds. The stand-in has no time scale, so ignoreTimeScale changes nothing.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Sequence().AppendInterval(delay).AppendCallback(callback);
        }
    }
}
