// Stand-in for the Colorful image-effect components (namespace Colorful): nothing is drawn here;
// the components only hold their values.
using UnityEngine;

namespace Colorful
{
    public class ChannelMixer : MonoBehaviour
    {
    }

    public class DirectionalBlur : MonoBehaviour
    {
        public float Angle;
        public float Strength;
    }

    public class DoubleVision : MonoBehaviour
    {
        public float Amount;
    }

    public class HueSaturationValue : MonoBehaviour
    {
    }

    public class RadialBlur : MonoBehaviour
    {
    }
}
