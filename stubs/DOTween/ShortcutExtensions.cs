// Stand-in for the DOTween tween library (DG.Tweening): the shortcut tweens this project's callers start on engine objects.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        #region Transform

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, duration, () => t.position, v => t.position = v, endValue);
        }

        public static Tweener DOMoveZ(this Transform t, float endValue, float duration)
        {
            return Float(t, duration, () => t.position.z, f => { Vector3 p = t.position; p.z = f; t.position = p; }, endValue);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, duration, () => t.localPosition, v => t.localPosition = v, endValue);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return Float(t, duration, () => t.localPosition.x, f => { Vector3 p = t.localPosition; p.x = f; t.localPosition = p; }, endValue);
        }

        /// <summary>snapping: the callers pass false only, so it changes nothing here (the same for the other shortcuts).</summary>
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Float(t, duration, () => t.localPosition.y, f => { Vector3 p = t.localPosition; p.y = f; t.localPosition = p; }, endValue);
        }

        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration)
        {
            return Float(t, duration, () => t.localPosition.z, f => { Vector3 p = t.localPosition; p.z = f; t.localPosition = p; }, endValue);
        }

        /// <summary>Euler angles: Fast takes the shortest way per axis, FastBeyond360 the full difference, LocalAxisAdd adds them to the start rotation.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make(t, duration, () =>
            {
                if (mode == RotateMode.LocalAxisAdd)
                {
                    Quaternion start = t.localRotation;
                    return e => t.localRotation = start * Quaternion.Euler(endValue * e);
                }
                Vector3 from = t.localRotation.eulerAngles;
                Vector3 change = endValue - from;
                if (mode == RotateMode.Fast) change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
                return e => t.localRotation = Quaternion.Euler(from + change * e);
            });
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, duration, () => t.localScale, v => t.localScale = v, endValue);
        }

        /// <summary>Moves to endValue while hopping numJumps times jumpPower high; a linear Sequence the caller may ease.</summary>
        public static Sequence DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            var jump = new Tweener(t, duration, Ease.Linear, () =>
            {
                Vector3 from = t.localPosition;
                return e =>
                {
                    Vector3 p = from + (endValue - from) * e;
                    // DOTween raises a numJumps below 1 to 1. Here 0 gives no hop at all.
                    float hop = e * numJumps;
                    hop -= (float)Math.Floor(hop);
                    p.y += jumpPower * 4 * hop * (1 - hop);
                    t.localPosition = p;
                };
            });
            return TweenRunner.Add(new Sequence(t).Add(0, jump, null));
        }

        /// <summary>
        /// Follows the world position through the waypoints at an even speed, from where the target is when it
        /// starts. The stand-in draws straight segments whatever pathType; resolution and the gizmo colour are unused.
        /// </summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color gizmoColor)
        {
            Tweener tween = null;
            tween = Make(t, duration, () =>
            {
                var points = new Vector3[path.Length + 1];
                points[0] = t.position;
                Array.Copy(path, 0, points, 1, path.Length);
                return e =>
                {
                    t.position = PointOnPath(points, e);
                    if (!tween.lookAt) return;
                    float ahead = Math.Min(e + tween.lookAhead, 1);
                    Vector3 dir = PointOnPath(points, ahead) - PointOnPath(points, ahead - tween.lookAhead);
                    if (dir.x * dir.x + dir.y * dir.y + dir.z * dir.z < 1e-10f) return;
                    Quaternion toForward = Quaternion.LookRotation(tween.lookForward);
                    t.rotation = Quaternion.LookRotation(dir) * new Quaternion(-toForward.x, -toForward.y, -toForward.z, toForward.w);
                };
            });
            return tween;
        }

        /// <summary>Kills the tweens started on this target (the callers never ask to complete them).</summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            TweenRunner.Kill(target);
        }

        #endregion

        #region UI

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false)
        {
            return Float(t, duration, () => t.anchoredPosition.x, f => { Vector2 p = t.anchoredPosition; p.x = f; t.anchoredPosition = p; }, endValue);
        }

        /// <summary>Image and Text: alpha only, the other channels stay as they are.</summary>
        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return Float(g, duration, () => g.color.a, f => { Color c = g.color; c.a = f; g.color = c; }, endValue);
        }

        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        {
            return Make(g, duration, () =>
            {
                Color s = g.color;
                return e => g.color = new Color(s.r + (endValue.r - s.r) * e, s.g + (endValue.g - s.g) * e,
                    s.b + (endValue.b - s.b) * e, s.a + (endValue.a - s.a) * e);
            });
        }

        public static Tweener DOFillAmount(this Image image, float endValue, float duration)
        {
            // DOTween clamps endValue to 0..1 first, but this stub passes it through unchanged.
            return Float(image, duration, () => image.fillAmount, f => image.fillAmount = f, endValue);
        }

        public static Tweener DOFade(this CanvasGroup group, float endValue, float duration)
        {
            return Float(group, duration, () => group.alpha, f => group.alpha = f, endValue);
        }

        #endregion

        #region Helpers

        /// <summary>A running Tweener with DOTween's default ease (OutQuad).</summary>
        static Tweener Make(object target, float duration, Func<Action<float>> startup)
        {
            return TweenRunner.Add(new Tweener(target, duration, Ease.OutQuad, startup));
        }

        static Tweener Float(object target, float duration, Func<float> get, Action<float> set, float endValue)
        {
            return Make(target, duration, () =>
            {
                float from = get();
                return e => set(from + (endValue - from) * e);
            });
        }

        static Tweener Vector(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = get();
                return e => set(from + (endValue - from) * e);
            });
        }

        /// <summary>An angle difference brought into -180..180.</summary>
        static float Shortest(float degrees)
        {
            degrees %= 360;
            if (degrees > 180) degrees -= 360;
            if (degrees < -180) degrees += 360;
            return degrees;
        }

        /// <summary>The point at fraction e of the polyline's length (clamped to its ends).</summary>
        static Vector3 PointOnPath(Vector3[] points, float e)
        {
            float total = 0;
            for (int i = 1; i < points.Length; i++) total += Distance(points[i - 1], points[i]);
            float left = Math.Max(0, Math.Min(e, 1)) * total;
            for (int i = 1; i < points.Length; i++)
            {
                float length = Distance(points[i - 1], points[i]);
                if (length > 0 && left <= length) return points[i - 1] + (points[i] - points[i - 1]) * (left / length);
                left -= length;
            }
            return points[points.Length - 1];
        }

        static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = b - a;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        #endregion
    }
}
