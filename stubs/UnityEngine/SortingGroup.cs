// Stand-in for the engine's SortingGroup component (draw order of a group of renderers). Nothing
// is drawn here, so it only holds enabled.
namespace UnityEngine
{
    public class SortingGroup : Behaviour
    {
    }
}
