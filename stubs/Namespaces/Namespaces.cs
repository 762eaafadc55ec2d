// Placeholders for namespaces of the engine and DOTween that the game's files import but take
// nothing from: one real type name in each, so the imports resolve against this assembly.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }
}
