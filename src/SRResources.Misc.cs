/*
 * Provides typed access to the one texture in the Misc resource folder, stored at position 0 of a
 * read-only list that the static constructor fills once. Listing, type-query and unload methods
 * read that list; GetContentsRecursive makes and caches a writable copy the first time it is
 * called.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/Misc]</summary>
    public sealed class Misc
    {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private Misc()
        {
        }

        static Misc()
        {
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new Resource<Texture2D>("DitherPattern", "Misc/DitherPattern"),
           });
        }

        /// <summary>
        /// Casts entry 0 to Resource&lt;Texture2D&gt;; the entry is created as that type above, so
        /// the cast holds while the array keeps this order.
        /// </summary>
        public static Resource<Texture2D> DitherPattern => (Resource<Texture2D>)__ts_internal_resources[0];

        public static IList<IResource> GetContents()
        {
            return __ts_internal_resources;
        }

        /// <summary>
        /// Returns the cached copy when one exists; otherwise the list below is built, stored and
        /// returned, so all callers get one shared instance.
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
