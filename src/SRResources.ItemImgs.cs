/*
 * Offers typed access to three item textures in the ItemImgs resource folder. The static
 * constructor builds a read-only list once; each property returns the entry at a fixed position
 * cast to Resource<Texture2D>, and the remaining methods list, type-query or unload that list, the
 * recursive ones through a cached copy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/ItemImgs]</summary>
    public sealed class ItemImgs
    {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private ItemImgs()
        {
        }

        static ItemImgs()
        {
            // Order in this array sets the indexes, not the numbers in the names.
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new Resource<Texture2D>("ItemImg_1", "ItemImgs/ItemImg_1"),
                 new Resource<Texture2D>("ItemImg_0", "ItemImgs/ItemImg_0"),
                 new Resource<Texture2D>("ItemImg_2", "ItemImgs/ItemImg_2"),
           });
        }

        /// <summary>
        /// ItemImg_1 is entry 0 and ItemImg_0 is entry 1, matching the array order; since both are
        /// Texture2D, swapping either array line without updating these indexes still casts fine
        /// but returns the wrong texture.
        /// </summary>
        public static Resource<Texture2D> ItemImg_1 => (Resource<Texture2D>)__ts_internal_resources[0];

        public static Resource<Texture2D> ItemImg_0 => (Resource<Texture2D>)__ts_internal_resources[1];

        public static Resource<Texture2D> ItemImg_2 => (Resource<Texture2D>)__ts_internal_resources[2];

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

        /// <summary>
        /// Returns whatever TypeSafeUtil.GetResourcesOfType builds from the full list; TResource
        /// must derive from UnityEngine.Object.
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
