using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/MissionItemImgPrefabs]</summary>
    public sealed class MissionItemImgPrefabs
    {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private MissionItemImgPrefabs()
        {
        }

        static MissionItemImgPrefabs()
        {
            // Each property below reads this list by position.
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new PrefabResource("M1_3_1", "MissionItemImgPrefabs/M1_3_1"),
           });
        }

        public static PrefabResource M1_3_1 => (PrefabResource)__ts_internal_resources[0];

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
