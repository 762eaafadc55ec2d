/// <summary>
/// Where a point lies in space, as the CoordinateBase areas covering it describe it: the section
/// (icon, name key and 1-based X/Y cell), the landmark zone, and whether a lost area hides the
/// position. Empty strings mean "not inside such an area".
/// </summary>
public class CoordinateInfo
{
    public string icon = string.Empty;
    public string areaLocKey = string.Empty;
    public string subAreaLocKey = string.Empty;
    public int areaX;
    public int areaY;
    public bool isHidePos;
    /// <summary>
    /// The section's boundary lines, played when the view crosses into or out of the section.
    /// </summary>
    public BoundariesCreater lineLink;
}
