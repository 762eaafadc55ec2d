// Stand-in for the glitch image-effect component (global namespace): nothing is drawn here; it
// only holds its value.
using UnityEngine;

public class GlitchEffect : MonoBehaviour
{
    public float intensity;
}
