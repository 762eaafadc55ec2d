using UnityEngine;

/// <summary>
/// Works around the engine showing an object that was just switched on in its unanimated pose for
/// one frame before its animator's first state applies.
/// </summary>
public static class FixUnityAnimatorBug
{
    /// <summary>
    /// Evaluates the animator at once, with no time passing, so its current state applies in this
    /// frame. A missing animator is ignored.
    /// </summary>
    public static void SkipAnimatorFirstFrame(Animator animator)
    {
        if (null == animator)
        {
            return;
        }
        animator.Update(0f);
    }
}
