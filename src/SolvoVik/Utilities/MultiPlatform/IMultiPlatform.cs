namespace SolvoVik.Utilities.MultiPlatform
{
    /// <summary>
    /// A component that keeps one snapshot of its settings per platform: SaveMultiInfo records the
    /// current settings for a platform and LoadMultiInfo applies that platform's snapshot.
    /// </summary>
    public interface IMultiPlatform
    {
        void SaveMultiInfo(EnumPlatform savePlatform);
        void LoadMultiInfo(EnumPlatform savePlatform);
    }
}
