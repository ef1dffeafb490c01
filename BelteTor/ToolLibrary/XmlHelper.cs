/*
 * Writes an object of type T to a file as XML and reads one back from a file or a stream with
 * XmlSerializer. A missing file or a null stream yields default(T), and serializer or I/O errors
 * propagate to the caller.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace KeyboardDriver
{
    /// <summary>
    /// 工具内部保存Xml文件
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// 保存Xml文件
        /// </summary>
        /// <typeparam name="T">类类型</typeparam>
        /// <param name="obj">类型为T的类对象</param>
        /// <param name="fileName">文件路径与文件名</param>
        /// <returns></returns>
        public static bool SaveObjectAsXml<T>(T obj, string fileName)
        {
            try
            {
                // FileMode.Create makes a new file or empties an existing one before writing.
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    // FromTypes returns one serializer per type passed, so the single entry is taken.
                    XmlSerializer xmlser = XmlSerializer.FromTypes(new[] { typeof(T) })[0];
                    xmlser.Serialize(fs, obj);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The exception is rethrown after logging, so the method either returns true or
                // throws; it never returns false.
                throw;
            }
        }

        /// <summary>
        /// 加载Xml文件并反序列化
        /// </summary>
        /// <typeparam name="T">类类型</typeparam>
        /// <param name="fileName">文件路径与文件名</param>
        /// <returns>返回T类型的类对象</returns>
        public static T DecodeXml<T>(string fileName)
        {
            // A missing file is not an error: default(T) is returned, which is null for a class.
            if (!File.Exists(fileName))
                return default(T);
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            try
            {
                XmlSerializer xmlser = XmlSerializer.FromTypes(new[] { typeof(T) })[0];
                T obj = (T)xmlser.Deserialize(fs);
                fs.Close();
                return obj;
            }
            catch (Exception ex)
            {
                fs.Close();
                throw ex;
            }
        }

        /// <summary>
        /// 加载Xml文件并反序列化
        /// </summary>
        /// <typeparam name="T">类类型</typeparam>
        /// <param name="fileStream">文件流</param>
        /// <returns>返回T类型的类对象</returns>
        public static T DecodeXmlFromResource<T>(Stream fileStream)
        {
            // A null stream gives default(T) without touching the serializer.
            if (fileStream == null)
                return default(T);
            try
            {
                XmlSerializer xmlser = XmlSerializer.FromTypes(new[] { typeof(T) })[0];
                T obj = (T)xmlser.Deserialize(fileStream);
                // The caller's stream is closed on both success and failure, so it cannot be read
                // again afterwards.
                fileStream.Close();
                return obj;
            }
            catch (Exception ex)
            {
                fileStream.Close();
                throw ex;
            }
        }

    }
}
