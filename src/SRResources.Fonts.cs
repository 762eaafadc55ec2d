/*
 * Holds typed handles for the four fonts under the Fonts resource folder. A static constructor
 * fills a read-only list once, the properties cast fixed positions in it to Resource<Font>, and
 * the listing, type-query and unload methods work on that same list, with GetContentsRecursive
 * caching its own copy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/Fonts]</summary>
    public sealed class Fonts
    {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private Fonts()
        {
        }

        static Fonts()
        {
            // Asset names here may contain spaces, and the paths keep them, e.g. "Fonts/Envy Coder
            // Pro".
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new Resource<Font>("NotoSansJP Regular", "Fonts/NotoSansJP Regular"),
                 new Resource<Font>("NotoSansSC Regular", "Fonts/NotoSansSC Regular"),
                 new Resource<Font>("NotoSansTC Regular", "Fonts/NotoSansTC Regular"),
                 new Resource<Font>("Envy Coder Pro", "Fonts/Envy Coder Pro"),
           });
        }

        /// <summary>
        /// Property names replace the spaces of the asset names with underscores: "NotoSansJP
        /// Regular" at index 0 becomes NotoSansJP_Regular.
        /// </summary>
        public static Resource<Font> NotoSansJP_Regular => (Resource<Font>)__ts_internal_resources[0];

        public static Resource<Font> NotoSansSC_Regular => (Resource<Font>)__ts_internal_resources[1];

        public static Resource<Font> NotoSansTC_Regular => (Resource<Font>)__ts_internal_resources[2];

        public static Resource<Font> Envy_Coder_Pro => (Resource<Font>)__ts_internal_resources[3];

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

            // A new List is filled from the read-only list, so the cache holds the same resource
            // objects but is a separate, writable collection.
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
