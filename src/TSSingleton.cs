/// <summary>
/// The same one-of-a-kind manager as Singleton, seen from teardown code the other way round.
/// </summary>
public class TSSingleton<T> : Singleton<T> where T : TSSingleton<T>
{
    /// <summary>
    /// True when there is no live instance (not made yet, destroyed, or the application quits);
    /// teardown code checks it before touching the manager.
    /// </summary>
    public static bool applicationIsQuitting
    {
        get { return !applicationIsInstance; }
    }
}
