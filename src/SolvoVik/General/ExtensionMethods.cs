/*
 * Deep-copies a value by writing it with BinaryFormatter to memory and reading it back; the whole
 * object graph must be serializable.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SolvoVik.General
{
    public static class ExtensionMethods
    {
        public static T DeepClone<T>(this T a)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, a);

                // Rewinds so Deserialize reads from the start.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
