// Stand-in for DOTween's (DG.Tweening.Core) settings asset; the game only names its type.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenSettings : ScriptableObject
    {
    }
}
