// Stand-in for Unity Standard Assets' BlurOptimized image effect: nothing is drawn here.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
    }
}
