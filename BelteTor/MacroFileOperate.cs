/*
 * Stores each macro as its own XML file in a Macro folder under the current working directory,
 * named Macro_ plus the macro name. The methods here save, load, delete or wipe those files.
 * Saving, loading and deleting all rely on that naming, so a macro called Copy lives at
 * Macro\Macro_Copy.xml.
 */
using System;
using KeyboardDriver;
using ToolLibrary;
using System.Collections.Generic;
using System.IO;

namespace BelteTor
{
    public class MacroFileOperate
    {
        /// <summary>
        /// Returns false for a null macro. Otherwise it creates the folder if needed, deletes any
        /// file of the same name and returns whatever SaveObjectAsXml reports.
        /// </summary>
        public static bool SaveSerialMacroFile(MacroInfo macroInfo)
        {
            bool result = false;
            if (macroInfo != null)
            {
                string fileName = "Macro_" + macroInfo.Name;
                string dirName = Environment.CurrentDirectory + "\\Macro";
                string fullName = dirName + "\\" + fileName + ".xml";
                if (!Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);
                }

                if (!File.Exists(fullName))
                {
                    result = XmlHelper.SaveObjectAsXml(macroInfo, fullName);
                }
                else
                {
                    File.Delete(fullName);
                    result = XmlHelper.SaveObjectAsXml(macroInfo, fullName);
                }
            }

            return result;
        }

        public static List<MacroInfo> GetMacroFile()
        {
            List<MacroInfo> result = new List<MacroInfo>();
            string dirName = Environment.CurrentDirectory + "\\Macro";

            // A missing folder is created and an empty list returned, since it cannot hold any
            // files yet.
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
                return result;
            }

            List<string> allFiles = new List<string>();
            ToolLibrary.FileOperator.FindFiles(out allFiles, dirName, "xml", true, true, false);

            if (result != null && allFiles.Count > 0)
            {
                foreach (string fileName in allFiles)
                {
                    // Every XML file found is decoded and added in the order FindFiles lists them.
                    MacroInfo macroInfo = XmlHelper.DecodeXml<MacroInfo>(fileName);
                    result.Add(macroInfo);
                }
            }
            return result;
        }

        public static void DeleteMacro(string macName)
        {
            string dirName = Environment.CurrentDirectory + "\\Macro";
            string fullName = dirName + "\\" + "Macro_" + macName + ".xml";

            if (File.Exists(fullName))
            {
                File.Delete(fullName);
            }
        }

        public static void DeleteAllMacro()
        {
            string dirName = Environment.CurrentDirectory + "\\Macro";
            if (Directory.Exists(dirName))
            {
                // Deletes the whole Macro folder recursively, including any other files placed in
                // it.
                Directory.Delete(dirName, true);
            }
        }
    }
}
