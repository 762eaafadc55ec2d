/*
 * Holds typed handles to five icon textures from the UIModeIcons resource folder. A static
 * constructor fills a read-only list once; the properties cast fixed positions in it, and the
 * remaining methods return, type-query or unload that list, while GetContentsRecursive builds and
 * caches its own copy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/UIModeIcons]</summary>
    public sealed class UIModeIcons
    {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        /// <summary>
        /// Private constructor; the class is used only through its static members.
        /// </summary>
        private UIModeIcons()
        {
        }

        static UIModeIcons()
        {
            // PostMode and Mode icons are interleaved in this array, so position, not name prefix,
            // decides each property's index.
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new Resource<Texture2D>("UI_PostMode_IconNormal", "UIModeIcons/UI_PostMode_IconNormal"),
                 new Resource<Texture2D>("UI_Mode_IconStar", "UIModeIcons/UI_Mode_IconStar"),
                 new Resource<Texture2D>("UI_Mode_IconBook", "UIModeIcons/UI_Mode_IconBook"),
                 new Resource<Texture2D>("UI_PostMode_IconFree", "UIModeIcons/UI_PostMode_IconFree"),
                 new Resource<Texture2D>("UI_Mode_IconPc", "UIModeIcons/UI_Mode_IconPc"),
           });
        }

        /// <summary>
        /// Index 0 is UI_PostMode_IconNormal and index 3 is UI_PostMode_IconFree; the three UI_Mode
        /// icons take 1, 2 and 4.
        /// </summary>
        public static Resource<Texture2D> UI_PostMode_IconNormal => (Resource<Texture2D>)__ts_internal_resources[0];

        public static Resource<Texture2D> UI_Mode_IconStar => (Resource<Texture2D>)__ts_internal_resources[1];

        public static Resource<Texture2D> UI_Mode_IconBook => (Resource<Texture2D>)__ts_internal_resources[2];

        public static Resource<Texture2D> UI_PostMode_IconFree => (Resource<Texture2D>)__ts_internal_resources[3];

        public static Resource<Texture2D> UI_Mode_IconPc => (Resource<Texture2D>)__ts_internal_resources[4];

        public static IList<IResource> GetContents()
        {
            return __ts_internal_resources;
        }

        /// <summary>
        /// Same entries as GetContents, but returned in a List created and stored on the first call
        /// and reused by each later call.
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

        /// <summary>
        /// Hands the top-level list to TypeSafeUtil.UnloadAll; the cached recursive list field is
        /// left as it is.
        /// </summary>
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
