// Stand-ins for UnityEngine.Resources and TextAsset. Loads from DataFolder/Resources: .json, .txt
// and .csv files are TextAssets; a path with no file gives a blank placeholder of the asked type
// (a GameObject placeholder for a prefab), the same one for the same path each time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string m_Text = string.Empty;

        public string text { get { return m_Text; } }
    }

    public static class Resources
    {
        private static readonly string[] s_Extensions = { ".json", ".txt", ".csv" };
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, HashSet<string>> s_Folders = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Stand-in host API, not the engine's: the names of the assets a Resources folder holds,
        /// as the project's asset database would know them. A name that folder does not hold then loads
        /// as null, as a missing asset does in the engine, instead of a blank placeholder.</summary>
        public static void DeclareFolder(string folder, IEnumerable<string> names)
        {
            s_Folders[folder.TrimEnd('/')] = new HashSet<string>(names, StringComparer.OrdinalIgnoreCase);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var result = new List<T>();
            string dir = Resolve(path, true);
            if (dir != null && typeof(T).IsAssignableFrom(typeof(TextAsset)))
            {
                var files = new List<string>(Directory.GetFiles(dir));
                files.Sort(StringComparer.Ordinal);
                foreach (string file in files)
                {
                    if (Array.IndexOf(s_Extensions, Path.GetExtension(file).ToLowerInvariant()) < 0) continue;
                    string name = Path.GetFileNameWithoutExtension(file);
                    result.Add((T)Load(path.TrimEnd('/') + "/" + name, typeof(T)));
                }
            }
            return result.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.m_IsDone = true;
            op.m_Progress = 1f;
            return op;
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        private static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached != null) return cached;

            Object result;
            string file = Resolve(path, false);
            string name = path.Substring(path.LastIndexOf('/') + 1);
            HashSet<string> declared;
            if (file == null && path.LastIndexOf('/') > 0 && s_Folders.TryGetValue(path.Substring(0, path.LastIndexOf('/')), out declared) && !declared.Contains(name))
                return null;
            if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
            {
                var asset = new TextAsset();
                asset.name = Path.GetFileNameWithoutExtension(file);
                asset.m_Text = File.ReadAllText(file);
                result = asset;
            }
            else if (type == typeof(Object) || type == typeof(GameObject))
            {
                result = EngineHost.NewAsset(name);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                result = EngineHost.CanAdd(type) ? EngineHost.NewAsset(name).AddComponent(type) : null;
            }
            else
            {
                result = type.IsAbstract ? null : Activator.CreateInstance(type, true) as Object;
                if (result != null) result.name = name;
            }
            if (result != null) s_Cache[key] = result;
            return result;
        }

        // The file (or folder) under DataFolder/Resources for a path without extension, names matched
        // regardless of case as the engine does; null when there is none.
        private static string Resolve(string path, bool folder)
        {
            string current = Path.Combine(EngineHost.DataFolder, "Resources");
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(current)) return null;
                bool last = i == parts.Length - 1;
                string found = null;
                if (last && !folder)
                {
                    foreach (string file in Directory.GetFiles(current))
                    {
                        if (string.Equals(Path.GetFileNameWithoutExtension(file), parts[i], StringComparison.OrdinalIgnoreCase)
                            && Array.IndexOf(s_Extensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                        {
                            found = file;
                            if (Path.GetFileNameWithoutExtension(file) == parts[i]) break;
                        }
                    }
                    return found;
                }
                foreach (string dir in Directory.GetDirectories(current))
                {
                    if (string.Equals(Path.GetFileName(dir), parts[i], StringComparison.OrdinalIgnoreCase))
                    {
                        found = dir;
                        if (Path.GetFileName(dir) == parts[i]) break;
                    }
                }
                if (found == null) return null;
                current = found;
            }
            return folder && Directory.Exists(current) ? current : null;
        }
    }
}
