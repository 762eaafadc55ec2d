/*
 * Declares the GameAnalytics folder's resource list and recursive cache, and fills the list once
 * in the static constructor with a single GameAnalyticsSDK.Settings entry at position 0.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/GameAnalytics]</summary>
    public sealed partial class GameAnalytics
    {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        /// <summary>
        /// Private constructor, so no instances are made.
        /// </summary>
        private GameAnalytics()
        {
        }

        static GameAnalytics()
        {
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new Resource<GameAnalyticsSDK.Settings>("Settings", "GameAnalytics/Settings"),
           });
        }
    }
}
