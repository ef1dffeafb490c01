/*
 * Reads and writes one INI file through the Win32 private-profile functions, using the file path
 * given to the constructor. Reads pass a preallocated string buffer to GetPrivateProfileString and
 * keep the text before the first null. Key and section listings split a null-separated buffer and
 * drop its trailing entries. Writes go straight to the file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace KeyboardDriver
{
    public class IniOperator
    {
        private string _iniFile;
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string lpAppName,
            string lpKeyName,
            string lpDefault,
            string lpReturnString,
            int nSize,
            string lpFilename);
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode)]
        private static extern int WritePrivateProfileString(string lpAppName,
            string lpKeyName,
            string lpString,
            string lpFilename);

        private const int NULL_COUNT = 2;
        private const int GET_VALSTR_LENGTH = 1024;
        private const int GET_KEYSTR_LENGTH = 32 * 1024;
        private const int GET_CATSTR_LENGTH = 64 * 1024;
        public IniOperator(string filename)
        {
            this._iniFile = filename;
        }

        private string GetIniFileString(string iniFile, string category, string key)
        {
            // Allocates a 1024-character buffer; the native call writes the value into it, and
            // everything from the first null onward is dropped.
            string value = new string(' ', GET_VALSTR_LENGTH);
            GetPrivateProfileString(category, key, "", value, GET_VALSTR_LENGTH, iniFile);
            return value.Split('\0')[0];

        }

        private string GetIniFileString(string iniFile, string category, string key, string defaultValue)
        {
            string value = new string(' ', GET_VALSTR_LENGTH);
            GetPrivateProfileString(category, key, defaultValue, value, GET_VALSTR_LENGTH, iniFile);
            return value.Split('\0')[0];
        }

        /// <summary>
        /// With a null key, the API lists the section's key names, each ended by a null, plus a
        /// final null. Example: "a\0b\0\0" followed by the unused buffer splits into [a, b, empty,
        /// rest], and removing the last NULL_COUNT items leaves [a, b].
        /// </summary>
        private List<string> GetKeys(string iniFile, string category)
        {
            string value = new string(' ', GET_KEYSTR_LENGTH);
            GetPrivateProfileString(category, null, null, value, GET_KEYSTR_LENGTH, iniFile);
            List<string> keyList = new List<string>(value.Split('\0'));
            keyList.RemoveRange(keyList.Count - NULL_COUNT, NULL_COUNT);
            return keyList;
        }

        /// <summary>
        /// A null section lists all section names in the same format. This method reads the path it
        /// is given, not the file from the constructor.
        /// </summary>
        public List<string> GetCategories(string iniFile)
        {
            string value = new string(' ', GET_CATSTR_LENGTH);
            GetPrivateProfileString(null, null, null, value, GET_CATSTR_LENGTH, iniFile);
            List<string> ctgList = new List<string>(value.Split('\0'));
            ctgList.RemoveRange(ctgList.Count - NULL_COUNT, NULL_COUNT);
            return ctgList;
        }

        public string GetValue(string category, string key)
        {
            return GetIniFileString(_iniFile, category, key);
        }

        public string GetValue(string category, string key, string defaultValue)
        {
            return GetIniFileString(_iniFile, category, key, defaultValue);
        }

        public void SetValue(string category, string key, string value)
        {
            WritePrivateProfileString(category, key, value, _iniFile);
        }

        /// <summary>
        /// A null key makes WritePrivateProfileString remove the whole section.
        /// </summary>
        public void DeleteSection(string category)
        {
            WritePrivateProfileString(category, null, "", _iniFile);
        }
    }
}
