using System;
using System.IO;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden
{
    /// <summary>
    /// Reads and writes a settings file as XML. A relative path is taken from the program's
    /// folder, so the file stays next to the exe whatever the working folder is.
    /// </summary>
    public static class SerializeConfig<T>
    {
        public static void Serialize(string path, T value)
        {
            XmlHelper.SaveAsFile(value, FullPath(path));
        }

        public static T Deserialize(string path)
        {
            return XmlHelper.ReadFromFile(default(T), FullPath(path));
        }

        public static string FullPath(string path)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }
    }
}
