/*
 * Maps the eight prefabs of the Prefabs resource folder to static PrefabResource properties. A
 * static constructor fills a read-only list once; every property casts one fixed position of it,
 * and the methods below list it, pass it to TypeSafeUtil for typed queries or unloading, or copy
 * it once into a cached recursive list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/Prefabs]</summary>
    public sealed class Prefabs
    {
        /// <summary>
        /// Holds the entries in array order; the properties depend on each one staying at its
        /// position.
        /// </summary>
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private Prefabs()
        {
        }

        static Prefabs()
        {
            // Each path is "Prefabs/" plus the asset name with the same spelling, so "UILangauge"
            // is looked up at "Prefabs/UILangauge".
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new PrefabResource("UITalk", "Prefabs/UITalk"),
                 new PrefabResource("UILoader", "Prefabs/UILoader"),
                 new PrefabResource("UILangauge", "Prefabs/UILangauge"),
                 new PrefabResource("UICutscenePlayer", "Prefabs/UICutscenePlayer"),
                 new PrefabResource("UIMainMenu", "Prefabs/UIMainMenu"),
                 new PrefabResource("WelsaNo", "Prefabs/WelsaNo"),
                 new PrefabResource("UIMode", "Prefabs/UIMode"),
                 new PrefabResource("UIHeadphones", "Prefabs/UIHeadphones"),
           });
        }

        public static PrefabResource UITalk => (PrefabResource)__ts_internal_resources[0];

        public static PrefabResource UILoader => (PrefabResource)__ts_internal_resources[1];

        /// <summary>
        /// The property name keeps the asset's spelling, which ties it to the name and path strings
        /// above.
        /// </summary>
        public static PrefabResource UILangauge => (PrefabResource)__ts_internal_resources[2];

        public static PrefabResource UICutscenePlayer => (PrefabResource)__ts_internal_resources[3];

        public static PrefabResource UIMainMenu => (PrefabResource)__ts_internal_resources[4];

        /// <summary>
        /// Index 5 belongs to WelsaNo, which sits among the UI prefabs. The indexes follow list
        /// order, not naming.
        /// </summary>
        public static PrefabResource WelsaNo => (PrefabResource)__ts_internal_resources[5];

        public static PrefabResource UIMode => (PrefabResource)__ts_internal_resources[6];

        public static PrefabResource UIHeadphones => (PrefabResource)__ts_internal_resources[7];

        public static IList<IResource> GetContents()
        {
            return __ts_internal_resources;
        }

        /// <summary>
        /// The first call copies the eight entries into a new List and stores it; later calls
        /// return that stored List without rebuilding it.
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
        /// Passes only the top-level list to TypeSafeUtil.UnloadAll; GetContentsRecursive adds
        /// nothing beyond it, so that is every entry in this class.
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
