/*
 * Typed handles to the six prefabs in the Resources/IAPAvatar folder, each exposed as a static
 * property. The static constructor builds one read-only list of PrefabResource entries, each
 * holding a name and a Resources path, and every property casts its own entry out of that list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/IAPAvatar]</summary>
    public sealed class IAPAvatar
    {
        /// <summary>
        /// Set once by the static constructor, which the runtime runs before any property can read
        /// it.
        /// </summary>
        private static IList<IResource> __ts_internal_resources;

        private IAPAvatar()
        {
        }

        static IAPAvatar()
        {
            // Each property below reads this list by position.
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new PrefabResource("IAP_Antenna", "IAPAvatar/IAP_Antenna"),
                 new PrefabResource("IAP_Rocket", "IAPAvatar/IAP_Rocket"),
                 new PrefabResource("IAP_RobotHead", "IAPAvatar/IAP_RobotHead"),
                 new PrefabResource("IAP_Robot", "IAPAvatar/IAP_Robot"),
                 new PrefabResource("IAP_Projector", "IAPAvatar/IAP_Projector"),
                 new PrefabResource("IAP_Stars", "IAPAvatar/IAP_Stars"),
           });
        }

        /// <summary>
        /// Indexes run from 0 here to 5 for IAP_Stars; reordering or inserting list entries shifts
        /// every later property onto another prefab.
        /// </summary>
        public static PrefabResource IAP_Antenna => (PrefabResource)__ts_internal_resources[0];

        public static PrefabResource IAP_Rocket => (PrefabResource)__ts_internal_resources[1];

        public static PrefabResource IAP_RobotHead => (PrefabResource)__ts_internal_resources[2];

        public static PrefabResource IAP_Robot => (PrefabResource)__ts_internal_resources[3];

        public static PrefabResource IAP_Projector => (PrefabResource)__ts_internal_resources[4];

        public static PrefabResource IAP_Stars => (PrefabResource)__ts_internal_resources[5];
    }
}
