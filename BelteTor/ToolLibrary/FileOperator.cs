/*
 * File and object helpers of the library: FindFiles lists the files of one extension in a folder
 * (full paths or bare names, with or without the extension, optionally through sub-folders; an
 * absent folder gives an empty list), Clone deep-copies a serializable object, UBinder resolves
 * the types of binary-serialized objects by name, and Win32 holds the user32 key-state call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ToolLibrary
{
    public static class FileOperator
    {
        public static void FindFiles(out List<string> files, string dirPath, string ext, bool fullName = true, bool withExtension = true, bool allDirectories = false)
        {
            files = new List<string>();
            if (!Directory.Exists(dirPath))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(dirPath, "*." + ext.TrimStart('.'), allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                string name = fullName ? file : Path.GetFileName(file);
                files.Add(withExtension ? name : Path.Combine(Path.GetDirectoryName(name), Path.GetFileNameWithoutExtension(name)));
            }
        }
    }

    public static class ObjectOperator
    {
        public static T Clone<T>(T realObject)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, realObject);
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
    }

    public class UBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
        }
    }

    public static class Win32
    {
        [DllImport("user32.dll")]
        public static extern short GetKeyState(int nVirtKey);
    }
}
