/*
 * Gives static, typed handles to the seven background prefabs in the StarReports_BG resource
 * folder. The static constructor fills a read-only list once, before first use; each property
 * casts one fixed position in it to PrefabResource. GetContents returns that list, the generic
 * overloads pass it to TypeSafeUtil.GetResourcesOfType, UnloadAll passes it to
 * TypeSafeUtil.UnloadAll, and GetContentsRecursive builds and keeps a copy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/StarReports_BG]</summary>
    public sealed class StarReports_BG
    {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private StarReports_BG()
        {
        }

        static StarReports_BG()
        {
            // The array is not in numeric order: M5_BG comes third and LISA_BG fifth, and the
            // property indexes below follow this order.
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new PrefabResource("S_BG", "StarReports_BG/S_BG"),
                 new PrefabResource("M1_BG", "StarReports_BG/M1_BG"),
                 new PrefabResource("M5_BG", "StarReports_BG/M5_BG"),
                 new PrefabResource("M2_BG", "StarReports_BG/M2_BG"),
                 new PrefabResource("LISA_BG", "StarReports_BG/LISA_BG"),
                 new PrefabResource("M4_BG", "StarReports_BG/M4_BG"),
                 new PrefabResource("M3_BG", "StarReports_BG/M3_BG"),
           });
        }

        public static PrefabResource S_BG => (PrefabResource)__ts_internal_resources[0];

        public static PrefabResource M1_BG => (PrefabResource)__ts_internal_resources[1];

        /// <summary>
        /// M5_BG reads index 2 because it is the third array entry; M2_BG is index 3 and M3_BG
        /// index 6.
        /// </summary>
        public static PrefabResource M5_BG => (PrefabResource)__ts_internal_resources[2];

        public static PrefabResource M2_BG => (PrefabResource)__ts_internal_resources[3];

        public static PrefabResource LISA_BG => (PrefabResource)__ts_internal_resources[4];

        public static PrefabResource M4_BG => (PrefabResource)__ts_internal_resources[5];

        public static PrefabResource M3_BG => (PrefabResource)__ts_internal_resources[6];

        public static IList<IResource> GetContents()
        {
            return __ts_internal_resources;
        }

        public static IList<IResource> GetContentsRecursive()
        {
            // A non-null cache means an earlier call already built the list, so that same List is
            // returned again.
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
