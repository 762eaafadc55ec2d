/*
 * Adds to the CinemaCutscene class one typed accessor and the listing, type-query and unload
 * methods, all reading the static resource list and recursive cache that the partial class shares
 * across its parts.
 */
using System.Collections.Generic;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/CinemaCutscene]</summary>
    public sealed partial class CinemaCutscene
    {
        /// <summary>
        /// Reads position 15 of the shared list and casts it, so the entry there must be a
        /// PrefabResource or the cast throws InvalidCastException; reordering the list means
        /// updating this index.
        /// </summary>
        public static PrefabResource Slide_Location => (PrefabResource)__ts_internal_resources[15];

        public static IList<IResource> GetContents()
        {
            return __ts_internal_resources;
        }

        /// <summary>
        /// Builds the recursive list only on the first call and reuses it afterwards. The folder has no
        /// subfolders, so it holds the same entries as GetContents.
        /// </summary>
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

        /// <summary>
        /// Passes the full list to TypeSafeUtil.GetResourcesOfType and returns its result as
        /// Resource&lt;TResource&gt; items; the type argument must derive from UnityEngine.Object.
        /// </summary>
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
