/*
 * Exposes six textures from the UI resource folder as static Resource<Texture2D> properties. The
 * static constructor runs once and wraps the entries in a read-only list, and each property casts
 * the entry at its fixed position; the listing, type-query and unload methods read the same list,
 * with GetContentsRecursive keeping a cached writable copy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;

public sealed partial class SRResources
{
    /// <summary>Folder: [Resources/UI]</summary>
    public sealed class UI
    {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private UI()
        {
        }

        static UI()
        {
            // Every entry is a Resource<Texture2D>, so any property cast succeeds as long as its
            // index lies within the six entries, 0 to 5.
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[]{
                 new Resource<Texture2D>("HueRamp", "UI/HueRamp"),
                 new Resource<Texture2D>("ColorCubeCursorInactive", "UI/ColorCubeCursorInactive"),
                 new Resource<Texture2D>("WheelThumb", "UI/WheelThumb"),
                 new Resource<Texture2D>("GrayscaleRampLinear", "UI/GrayscaleRampLinear"),
                 new Resource<Texture2D>("ColorCubeCursorActive", "UI/ColorCubeCursorActive"),
                 new Resource<Texture2D>("GrayscaleRamp", "UI/GrayscaleRamp"),
           });
        }

        public static Resource<Texture2D> HueRamp => (Resource<Texture2D>)__ts_internal_resources[0];

        public static Resource<Texture2D> ColorCubeCursorInactive => (Resource<Texture2D>)__ts_internal_resources[1];

        public static Resource<Texture2D> WheelThumb => (Resource<Texture2D>)__ts_internal_resources[2];

        /// <summary>
        /// GrayscaleRampLinear is index 3 while GrayscaleRamp is index 5; similar names do not mean
        /// adjacent positions.
        /// </summary>
        public static Resource<Texture2D> GrayscaleRampLinear => (Resource<Texture2D>)__ts_internal_resources[3];

        public static Resource<Texture2D> ColorCubeCursorActive => (Resource<Texture2D>)__ts_internal_resources[4];

        public static Resource<Texture2D> GrayscaleRamp => (Resource<Texture2D>)__ts_internal_resources[5];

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

            // Fresh List filled from the read-only list; storing it below makes the next call skip
            // this step and return the same instance.
            var resources = new List<IResource>();

            resources.AddRange(GetContents());

            __ts_internal_recursiveLookupCache = resources;
            return __ts_internal_recursiveLookupCache;
        }

        /// <summary>
        /// TResource must derive from UnityEngine.Object; the full list goes to
        /// TypeSafeUtil.GetResourcesOfType and its List result is returned unchanged.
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
