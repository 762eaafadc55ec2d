// Stand-in for UnityEngine.AnimationCurve (engine asset data). The curves' keys are set in the
// editor and are missing here, so a curve evaluates as the straight line from (0,0) to (1,1).
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        public float Evaluate(float time) { return Mathf.Clamp01(time); }
    }
}
