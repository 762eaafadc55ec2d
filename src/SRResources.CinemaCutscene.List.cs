/*
 * Holds the fixed list of cutscene slide prefabs under Resources/CinemaCutscene, each entry
 * pairing a short name with its load path.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/CinemaCutscene]. The resource list of this class; its accessors and
    /// lookups are in the other part.</summary>
    public sealed partial class CinemaCutscene
    {
        /// <summary>
        /// Set only by the static constructor and wrapped in a ReadOnlyCollection, so adding or
        /// removing entries through this list throws NotSupportedException.
        /// </summary>
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        /// <summary>
        /// A private constructor means the class holds only static data and cannot be created from
        /// outside.
        /// </summary>
        private CinemaCutscene()
        {
        }

        /// <summary>
        /// Runs once, before the first use of any static member, so the list is ready for every
        /// read. Each path is relative to Resources and has no file extension; for example,
        /// "Slide_Intro" loads from "CinemaCutscene/Slide_Intro".
        /// </summary>
        static CinemaCutscene()
        {
            // Accessors in the other part read this list by position.
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new PrefabResource("Slide_History", "CinemaCutscene/Slide_History"),
                 new PrefabResource("Slide_Intro", "CinemaCutscene/Slide_Intro"),
                 new PrefabResource("Slide_Ending", "CinemaCutscene/Slide_Ending"),
                 new PrefabResource("Slide_Credit", "CinemaCutscene/Slide_Credit"),
                 new PrefabResource("Slide_Location", "CinemaCutscene/Slide_Location"),
                 new PrefabResource("Slide_Demo", "CinemaCutscene/Slide_Demo"),
                 new PrefabResource("Slide_Credit_PC", "CinemaCutscene/Slide_Credit_PC"),
                 new PrefabResource("Slide_Found", "CinemaCutscene/Slide_Found"),
                 new PrefabResource("Slide_Wakeup", "CinemaCutscene/Slide_Wakeup"),
                 new PrefabResource("Slide_LisaShowup", "CinemaCutscene/Slide_LisaShowup"),
                 new PrefabResource("Slide_Bedroom", "CinemaCutscene/Slide_Bedroom"),
                 new PrefabResource("Slide_Goodbye", "CinemaCutscene/Slide_Goodbye"),
                 new PrefabResource("Slide_Memory", "CinemaCutscene/Slide_Memory"),
           });
        }
    }
}
