// Stand-in for UnityEngine.ScriptableObject: a data asset, a plain Object here (created with new).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
