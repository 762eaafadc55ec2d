// Stand-in for DOTween's (DG.Tweening) shortcut extensions (core, 43 SpriteRenderer, 46 UI,
// 50 AudioMixer): each one tweens one engine value through a getter and a setter.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace DG.Tweening
{
    internal static class TweenValues
    {
        internal static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        internal static float Add(float a, float b)
        {
            return a + b;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        internal static Vector3 Add(Vector3 a, Vector3 b)
        {
            return a + b;
        }

        internal static Color Lerp(Color a, Color b, float t)
        {
            return Color.Lerp(a, b, t);
        }

        // Text is typed in: the first part of the end text, in proportion to the time.
        internal static string Lerp(string a, string b, float t)
        {
            int n = (int)Math.Round(b.Length * t);
            return b.Substring(0, Math.Min(Math.Max(n, 0), b.Length));
        }

        // A point along the polyline start -> points, at the share t of its length (the path
        // types all run as straight segments here).
        internal static Vector3 PathPoint(Vector3 start, Vector3[] points, float t)
        {
            if (points == null || points.Length == 0) return start;
            float total = 0f;
            Vector3 prev = start;
            foreach (Vector3 p in points)
            {
                total += Length(p - prev);
                prev = p;
            }
            if (total <= 0f) return points[points.Length - 1];
            float left = total * t;
            prev = start;
            foreach (Vector3 p in points)
            {
                float len = Length(p - prev);
                if (left <= len && len > 0f) return prev + (p - prev) * (left / len);
                left -= len;
                prev = p;
            }
            return points[points.Length - 1];
        }

        static float Length(Vector3 v)
        {
            return (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.To<Color>(target, () => target.color, x => target.color = x, endValue, duration, TweenValues.Lerp, null);
        }

        /// <summary>
        /// The snapping argument is ignored by this and the other move shortcuts here, while
        /// DOTween rounds the values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To<Vector3>(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, TweenValues.Lerp, TweenValues.Add);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To<float>(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration, TweenValues.Lerp, TweenValues.Add);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To<float>(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration, TweenValues.Lerp, TweenValues.Add);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To<Vector3>(target, () => target.position, x => target.position = x, endValue, duration, TweenValues.Lerp, TweenValues.Add);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To<float>(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }, endValue, duration, TweenValues.Lerp, TweenValues.Add);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To<Vector3>(target, () => target.localScale, x => target.localScale = x, endValue, duration, TweenValues.Lerp, TweenValues.Add);
        }

        // Rotates by Euler angles; LocalAxisAdd adds endValue to the current rotation.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener t = DOTween.To<Vector3>(target, () => target.localEulerAngles, x => target.localEulerAngles = x, endValue, duration, TweenValues.Lerp, TweenValues.Add);
            if (mode == RotateMode.LocalAxisAdd) t.isRelative = true;
            return t;
        }

        // Moves through the path's points from the current local position.
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Vector3[] points = path;
            return DOTween.To<Vector3>(target, () => target.localPosition, x => target.localPosition = x, Vector3.zero, duration,
                (start, end, t) => TweenValues.PathPoint(start, points, t), null);
        }

        // Shakes around the current local position with a fading swing and ends where it began.
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1,
            bool snapping = false)
        {
            return DOTween.To<Vector3>(target, () => target.localPosition, x => target.localPosition = x, Vector3.zero, duration,
                (start, end, t) => start + punch * ((float)Math.Sin(t * Math.PI * vibrato) * (1f - t)), null);
        }
    }

    public static class ShortcutExtensions43
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.To<Color>(target, () => target.color, x => target.color = x, endValue, duration, TweenValues.Lerp, null);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To<float>(target, () => target.alpha, x => target.alpha = x, endValue, duration, TweenValues.Lerp, TweenValues.Add);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.To<float>(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, TweenValues.Lerp, TweenValues.Add);
        }

        /// <summary>
        /// The richTextEnabled, scrambleMode and scrambleChars arguments are ignored here. The text
        /// is cut from the end value alone, so rich-text tags can show half typed.
        /// </summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true,
            ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            return DOTween.To<string>(target, () => target.text ?? "", x => target.text = x, endValue ?? "", duration, TweenValues.Lerp, null);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To<float>(target, () => target.value, x => target.value = snapping ? (float)Math.Round(x) : x, endValue, duration,
                TweenValues.Lerp, TweenValues.Add);
        }
    }

    public static class ShortcutExtensions50
    {
        public static Tweener DOSetFloat(this AudioMixer target, string floatName, float endValue, float duration)
        {
            return DOTween.To<float>(target, () =>
            {
                float value;
                target.GetFloat(floatName, out value);
                return value;
            }, x => target.SetFloatQuiet(floatName, x), endValue, duration, TweenValues.Lerp, TweenValues.Add);
        }
    }
}
