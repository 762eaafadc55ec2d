/*
 * Typed access to the one prefab in Resources/MissionItemImgPrefabs, held in a read-only list that
 * the static constructor builds. GetContents returns that list, and its generic form asks
 * TypeSafeUtil for the entries of one asset type.
 */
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

        private MissionItemImgPrefabs()
        {
        }

        static MissionItemImgPrefabs()
        {
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new PrefabResource("M1_3_1", "MissionItemImgPrefabs/M1_3_1"),
           });
        }

        public static IList<IResource> GetContents()
        {
            return __ts_internal_resources;
        }

        /// <summary>
        /// Passes the whole list from GetContents to TypeSafeUtil.GetResourcesOfType for the
        /// entries of type TResource.
        /// </summary>
        public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object
        {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
        }
    }
}
