/// <summary>
/// Version of the game build, shown on the main menu.
/// </summary>
public static class CurrentBundleVersion
{
    public static readonly string version = "1.0";
}
