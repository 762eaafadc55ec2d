// Stand-in for TypeSafe's runtime (resource entries of the generated SRResources classes): an
// entry loads its asset through UnityEngine.Resources by its path.
using System.Collections.Generic;
using UnityEngine;

namespace TypeSafe
{
    public interface IResource
    {
        string Name { get; }
        string Path { get; }
    }

    public class Resource<TResource> : IResource where TResource : Object
    {
        public Resource(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; private set; }

        public string Path { get; private set; }

        public TResource Load()
        {
            return Resources.Load<TResource>(Path);
        }
    }

    public class PrefabResource : Resource<GameObject>
    {
        public PrefabResource(string name, string path) : base(name, path)
        {
        }
    }

    public static class TypeSafeUtil
    {
        public static List<Resource<TResource>> GetResourcesOfType<TResource>(IList<IResource> resources) where TResource : Object
        {
            var list = new List<Resource<TResource>>();
            foreach (IResource r in resources)
            {
                var typed = r as Resource<TResource>;
                if (typed != null) list.Add(typed);
            }
            return list;
        }

        // The stand-in's Resources holds plain objects; there is nothing to free.
        public static void UnloadAll(IList<IResource> resources)
        {
        }
    }
}
