/*
 * Exposes the prefab assets of the CutsceneMovies resource folder as static properties. The static
 * constructor runs once, before any member is used, and wraps six PrefabResource entries in a
 * read-only list; each property casts the entry at a fixed position in that list. The listing,
 * type-query and unload methods all start from the same list, and the recursive variant caches a
 * copy of it on its first call.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/CutsceneMovies]</summary>
    public sealed class CutsceneMovies
    {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        /// <summary>
        /// Private, so no instances are made; every member is static.
        /// </summary>
        private CutsceneMovies()
        {
        }

        static CutsceneMovies()
        {
            // Each entry pairs an asset name with its path below Resources, built as the folder
            // name, a slash and the asset name, e.g. "CutsceneMovies/Slide_Found".
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new PrefabResource("Slide_Found", "CutsceneMovies/Slide_Found"),
                 new PrefabResource("Slide_Wakeup", "CutsceneMovies/Slide_Wakeup"),
                 new PrefabResource("Slide_LisaShowup", "CutsceneMovies/Slide_LisaShowup"),
                 new PrefabResource("Slide_Bedroom", "CutsceneMovies/Slide_Bedroom"),
                 new PrefabResource("Slide_Goodbye", "CutsceneMovies/Slide_Goodbye"),
                 new PrefabResource("Slide_Memory", "CutsceneMovies/Slide_Memory"),
           });
        }

        /// <summary>
        /// Indexes 0 to 5 follow the order of the array above: Slide_Found is entry 0 and
        /// Slide_Memory entry 5; inserting an entry earlier in the array shifts every later index.
        /// </summary>
        public static PrefabResource Slide_Found => (PrefabResource)__ts_internal_resources[0];

        public static PrefabResource Slide_Wakeup => (PrefabResource)__ts_internal_resources[1];

        public static PrefabResource Slide_LisaShowup => (PrefabResource)__ts_internal_resources[2];

        public static PrefabResource Slide_Bedroom => (PrefabResource)__ts_internal_resources[3];

        public static PrefabResource Slide_Goodbye => (PrefabResource)__ts_internal_resources[4];

        public static PrefabResource Slide_Memory => (PrefabResource)__ts_internal_resources[5];

        public static IList<IResource> GetContents()
        {
            return __ts_internal_resources;
        }

        public static IList<IResource> GetContentsRecursive()
        {
            if (__ts_internal_recursiveLookupCache != null)
            {
                return __ts_internal_recursiveLookupCache;
            }

            var resources = new List<IResource>();

            resources.AddRange(GetContents());

            __ts_internal_recursiveLookupCache = resources;
            return __ts_internal_recursiveLookupCache;
        }

        public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object
        {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
        }

        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object
        {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
        }

        public static void UnloadAll()
        {
            TypeSafeUtil.UnloadAll(GetContents());
        }

        private void UnloadAllRecursive()
        {
            TypeSafeUtil.UnloadAll(GetContentsRecursive());
        }
    }
}
