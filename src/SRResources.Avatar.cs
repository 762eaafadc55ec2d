/*
 * Gives typed, static access to the one asset in the Avatar resource folder: a static constructor
 * fills a read-only list once, a property casts its single entry, and the listing, type-query and
 * unload methods all read that list. GetContentsRecursive copies the list into a second, cached
 * one on first use.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/Avatar]</summary>
    public sealed class Avatar
    {
        /// <summary>
        /// Read-only list built once by the static constructor; position 0 is its only entry, and
        /// the Avatars property depends on that position.
        /// </summary>
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private Avatar()
        {
        }

        static Avatar()
        {
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new Resource<Texture2D>("Avatars", "Avatar/Avatars"),
           });
        }

        public static Resource<Texture2D> Avatars => (Resource<Texture2D>)__ts_internal_resources[0];

        public static IList<IResource> GetContents()
        {
            return __ts_internal_resources;
        }

        public static IList<IResource> GetContentsRecursive()
        {
            // Once the cache is set, every later call returns that same List instance, so a change
            // a caller makes to it shows in all later results.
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
