/*
 * Writes an object to an XML file and reads one back with XmlSerializer, typed by T; a file reads
 * back only with the same T.
 */
using System.Xml.Serialization;
using System.IO; 

namespace TerminalRenkBeden.Helpers
{
    public static class XmlHelper
    {
        /// <summary>
        /// An existing file at path is overwritten, and the writer is disposed even if
        /// serialization throws.
        /// </summary>
        public static void SaveAsFile<T>(T value, string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StreamWriter writer = new StreamWriter(path))
            {
                serializer.Serialize(writer, value);
            }
        }
        /// <summary>
        /// T is inferred from the first argument; XML that does not match T throws
        /// InvalidOperationException.
        /// </summary>
        public static T ReadFromFile<T>(T value, string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (TextReader reader = new StreamReader(path))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
