// Stand-in for DOTween's (DG.Tweening) enums and the ease equations of the eases the game uses.
using System;

namespace DG.Tweening
{
    // The first members of DOTween's Ease, in its order.
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad
    }

    public enum LoopType
    {
        Restart,
        /// <summary>
        /// DOTween's Incremental loop type is not declared here.
        /// </summary>
        Yoyo
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    public enum PathMode
    {
        Ignore,
        Full3D,
        TopDown2D,
        Sidescroller2D
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd
    }

    public enum ScrambleMode
    {
        /// <summary>
        /// Only None is declared here; DOTween also has All, Uppercase, Lowercase, Numerals and
        /// Custom.
        /// </summary>
        None
    }

    internal static class EaseFunctions
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                default: return t;
            }
        }
    }
}
