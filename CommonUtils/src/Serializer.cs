using System;
using System.IO;
using System.Xml.Serialization;

namespace CommonUtils
{
    /// <summary>
    /// Preferences objects to and from XML files.
    /// </summary>
    public static class Serializer
    {
        public static void Serialize<T>(string path, T obj)
        {
            Serialize(typeof(T), path, obj);
        }

        public static void Serialize(Type type, string path, object obj)
        {
            // Overwrites an existing file. Serializer and file errors go to the caller.
            using (StreamWriter writer = new StreamWriter(path))
                new XmlSerializer(type).Serialize(writer, obj);
        }

        /// <summary>
        /// Reads obj from path; a missing or unreadable file leaves obj, or a new object where it is null.
        /// </summary>
        public static bool Deserialize<T>(string path, ref T obj)
        {
            object res;
            bool ok = Deserialize(typeof(T), path, out res);
            if (ok) obj = (T)res;
            else if (obj == null) obj = Activator.CreateInstance<T>();
            return ok;
        }

        /// <summary>
        /// unused only tells this overload apart from the ref one. obj starts at default, so a
        /// failed read gives a new object for reference types.
        /// </summary>
        public static bool Deserialize<T>(string path, out T obj, bool unused = false)
        {
            obj = default(T);
            return Deserialize<T>(path, ref obj);
        }

        /// <summary>
        /// Reads an object of type from path; a missing or unreadable file gives a new object.
        /// </summary>
        public static bool Deserialize(Type type, string path, out object obj)
        {
            // Created first so obj is never null, even on failure. T needs a public parameterless
            // constructor, as XmlSerializer requires anyway.
            obj = Activator.CreateInstance(type);
            if (!File.Exists(path)) return false;
            try
            {
                using (StreamReader reader = new StreamReader(path))
                    obj = new XmlSerializer(type).Deserialize(reader);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
